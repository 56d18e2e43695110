/*
 * Factory for the part registered as "Basic Component", with an 81 by 42 footprint.
 */
namespace SLoS.EComponents
{
    class basicComponentFactory : IComponentFactory
    {
        public basicComponentFactory() {}

        public override int comWidth()
        {
            return 9 * 9;
        }

        public override int comHeight()
        {
            return 42;
        }

        public override EComponent createInstance() {
            // Each call returns a new basicComponent built with an empty string.
            return new basicComponent("");
        }

        public override string getCName()
        {
            return "Basic Component";
        }
    }
}
