/*
 * Adapts the IMEditLib sound center to the shared ISoundCenter interface by forwarding each Play
 * call unchanged, including the skip-duplicates flag.
 */
using IMEditLib;

namespace SyvoZo.COM_SDK
{
    public class EditSoundCenter : ISoundCenter
    {
        private IIMSoundCenter _sndCenter;
        public EditSoundCenter(IIMSoundCenter soundCenter)
        {
            _sndCenter = soundCenter;
        }
        public void Play(string sndPath, bool skipDuplicates = true)
        {
            _sndCenter.Play(sndPath, skipDuplicates);
        }
    }
}
