/*
 * JSON contracts for web service data. NORVAVANStatusCode wraps a reply with its status code,
 * message and a NORVAVANSoftwareInfo release record, whose version string the about form compares.
 * NORVAVANAlarmInfo carries an alarm's location, thumbnail, message and time.
 */
using System;

using System.Runtime.Serialization;

namespace NORVAVAN.WLIR_IR
{
    [DataContract]
    public class NORVAVANStatusCode
    {
        [DataMember(Name = "data")]
        public NORVAVANSoftwareInfo Data;

        [DataMember(Name = "statusCode")]
        public int StatusCode;

        [DataMember(Name = "message")]
        public string Message;
    }
    [DataContract]
    public class NORVAVANSoftwareInfo
    {
        [DataMember(Name = "name")]
        public string Name;

        [DataMember(Name = "note")]
        public string Note;

        [DataMember(Name = "showName")]
        public string ShowName;

        [DataMember(Name = "time")]
        public string Time;

        [DataMember(Name = "version")]
        public string Version;
    }

    [DataContract]
    public class NORVAVANAlarmInfo
    {
        /// <summary>
        /// IsRequired makes deserialization throw a SerializationException when this key is absent.
        /// </summary>
        [DataMember(Name = "location", IsRequired = true)]
        public string Location { get; set; }

        [DataMember(Name = "thumbnailImage", IsRequired = true)]
        public string ThumbnailImage { get; set; }

        [DataMember(Name = "alarmMsg", IsRequired = true)]
        public string AlarmMsg { get; set; }

        [DataMember(Name = "alarmTime", IsRequired = true)]
        public string AlarmTime { get; set; }
    }
}
