/*
 * Mute and open states for microphone and video, explicitly numbered 0 to 3.
 */
using System;

namespace DrameVik.Services.Enum
{
    public enum MediaEvtType
    {
        MicMute = 0,
        MicOpen =1,
        VideoMute =2,
        VideoOpen=3
    }
}
