/*
 * Enumerations of media kinds and of the view chosen at start.
 */
using System.Collections.Generic;

namespace bravaRen
{
    public enum MediaType { Video, Picture, Audio };
    public enum StartView { Picture, Video, Audio, List};
    

}
