/*
 * Empty class with only a parameterless constructor; holds no data.
 */
namespace ReadWriteXml
{
    public class CJobInfo
    {
        public CJobInfo()
        { }
    }
}
