// Shared by the stand-ins in this folder: how many stand-in devices the environment asks for, and
// the path form an outside tool (ffmpeg) takes.
using System;
using System.IO;

namespace Stubs
{
    internal static class StandIn
    {
        /// <summary>The number in the environment variable, read each time; the value of unset when unset.</summary>
        public static int DeviceCount(string variable, int unset = 2)
        {
            return int.TryParse(Environment.GetEnvironmentVariable(variable), out int count) ? Math.Max(count, 0) : unset;
        }

        /// <summary>The program builds Windows paths with backslashes; a tool outside Mono needs '/'.</summary>
        public static string ToolPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
