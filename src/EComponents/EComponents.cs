/*
 * Defines the signal states and the part contract used by ComCollection: position accessors, a
 * back-reference setter and a serializable snapshot.
 */
using SLoS.ComponentContainer;
namespace SLoS.EComponents
{
    public enum logicStates
    {
        LOW,
        HIGH,
        HIZ,
        DRAW,
        PINK
    }
    public interface EComponent
    {
        string getCName();
        void setComCollection(ComCollection c);
        int getX();
        int getY();
        void setX(int value);
        void setY(int value);
        primitiveItem getPrimitiveItem();
    }
}
