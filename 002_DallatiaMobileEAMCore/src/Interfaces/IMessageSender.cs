namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    /// <summary>
    /// Sender type of the "STT" speech-to-text messages.
    /// </summary>
    public interface IMessageSender
    {
    }
}
