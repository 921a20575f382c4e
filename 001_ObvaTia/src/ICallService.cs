/*
 * Declares one operation that places a call to a phone number given as a string.
 */
namespace ObvaTia
{
    public interface ICallService
    {
        void CallPhone(string phone);
    }
}
