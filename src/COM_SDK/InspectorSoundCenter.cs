/*
 * Adapts the IMInspectLib sound center to ISoundCenter, passing every Play call with its path and
 * skip-duplicates flag straight through to the wrapped object.
 */
using IMInspectLib;

namespace SyvoZo.COM_SDK
{
    public class InspectorSoundCenter : ISoundCenter
    {
        private IIMSoundCenter _sndCenter;
        public InspectorSoundCenter(IIMSoundCenter soundCenter)
        {
            _sndCenter = soundCenter;
        }
        public void Play(string sndPath, bool skipDuplicates = true)
        {
            _sndCenter.Play(sndPath, skipDuplicates);
        }
    }
}
