/*
 * Contract for playing a sound file given its path; skipDuplicates defaults to true.
 */
namespace SyvoZo.COM_SDK
{
    public interface ISoundCenter
    {
        void Play(string sndPath, bool skipDuplicates = true);
    }
}
