// Audio stand-in: there is no sound device here and no sound files in the source, so cues and
// background tracks are accepted and dropped.
namespace XNACS1Lib
{
    public partial class XNACS1Base
    {
        public static void PlayACue(string cueName)
        {
        }

        public static void PlayACue(string cueName, float volume)
        {
        }

        public static void PlayBackgroundAudio(string bgAudio, float volume)
        {
        }
    }
}
