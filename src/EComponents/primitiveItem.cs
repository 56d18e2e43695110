/*
 * Serializable record of a part's position and name, written as x, y and partname elements.
 * XmlSerializer needs the parameterless constructor, which gives the origin and an empty name.
 */
using System.Xml.Serialization;

namespace SLoS.EComponents
{
    public class primitiveItem
    {
        [XmlElement("x")]
        public int x;
        [XmlElement("y")]
        public int y;
        [XmlElement("partname")]
        public string part;
        public primitiveItem(int nx,int ny,string npart)
        {
            x = nx;
            y = ny;
            part = npart;
        }
        public primitiveItem()
        {
            x = 0;
            y= 0;
            part = "";
        }
    }
}
