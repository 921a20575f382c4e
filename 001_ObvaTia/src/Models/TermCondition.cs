/*
 * A single named term or condition that holds only its name.
 */
namespace ObvaTia.Models
{
    public class TermCondition
    {
        public string Name { get; set; }
    }
}
