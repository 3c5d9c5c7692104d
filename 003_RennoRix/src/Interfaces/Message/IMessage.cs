/*
 * Declares two alerts, long and short, each showing a message string.
 */
namespace RennoRix.Interfaces.Message
{
    public interface IMessage
    {
        void LongAlert(string u_Message);

        void ShortAlert(string u_Message);
    }
}
