/*
 * Abstract factory for one part type: footprint size, new instances and the name it is registered
 * under.
 */
namespace SLoS.EComponents
{
    public abstract class IComponentFactory
    {
        public abstract int comWidth();
        public abstract int comHeight();

        public abstract EComponent createInstance();

        public abstract string getCName();
    }
}
