/*
 * Declares paired start and stop calls for speech-to-text recognition.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface ISpeechToText
    {
        void StartSpeechToText();

        void StopSpeechToText();
    }
}
