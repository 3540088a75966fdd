// Stand-in for Master Audio's SoundGroupAttribute (DarkTonic.MasterAudio): an inspector marker on
// string fields that name a sound group. Does nothing here.
using System;

namespace DarkTonic.MasterAudio
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SoundGroupAttribute : Attribute
    {
    }
}
