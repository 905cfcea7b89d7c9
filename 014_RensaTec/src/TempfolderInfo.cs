/*
 * Two plain data holders: one pairs a source name with a folder path, the other carries a logging
 * flag that starts false.
 */
using System.Net.Security;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace RensaTec
{
    public class CTempfolderInfo
    {
        public string sourceName { get; set; }
        public string sourcefolder { get; set; }
    }
    public class CLogSetting
    {
        public bool IsLogSetting = false;
    }
}
