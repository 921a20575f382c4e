/*
 * Holds only the profile name for the document page. Because it does not derive from BaseVM, it
 * raises no change notifications.
 */
using ObvaTia.Models;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminShowDocVM
    {
        public string ProfileName { get; set; }

        public AdminShowDocVM(string profileName)
        {
            ProfileName = profileName;
        }
    }
}
