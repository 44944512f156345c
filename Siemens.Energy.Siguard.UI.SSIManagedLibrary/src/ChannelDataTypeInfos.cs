/*
 * Plain data holders with public fields: ChannelTypeInfo groups a channel's data class, data type
 * and compression, and ChannelInfo adds its name, id and unit id.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class ChannelTypeInfo
    {
        public eChannelDataClass DataClass;
        public eChannelDataType DataType;
        public eChannelCompression Compression;
    }

    public class ChannelInfo
    {
        public string Name;
        public long Id;
        public eChannelCompression Compression;
        public eChannelDataClass DataClass;
        public eChannelDataType DataType;
        public int UnitId;
    }
}
