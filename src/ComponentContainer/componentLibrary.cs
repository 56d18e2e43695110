/*
 * Keeps a map from each factory's name to the factory, so parts can be looked up by that name and
 * created at a given position. Registering a name a second time keeps the first factory and only
 * prints a console message, and looking up an unknown name throws.
 */
using System.Collections.Generic;
using SLoS.EComponents;

namespace SLoS.ComponentContainer
{
    class componentLibrary
    {
        private Dictionary<string, IComponentFactory> lib;

        public componentLibrary() {
            lib = new Dictionary<string, IComponentFactory>();
        }

        public void addComponent(IComponentFactory f) {
            if (lib.ContainsKey(f.getCName()))
            {
                System.Console.WriteLine("Library already contains key " + f.getCName());
            }
            else
            {
                lib.Add(f.getCName(), f);
            }
        }

        public IComponentFactory getComponent(string name) 
        {
            IComponentFactory resp;
            if(lib.TryGetValue(name,out resp)) {
                return resp;
            }
            throw new System.Exception(name + " is not a recognized part");
        }

        public EComponent createComFromPrimitive(primitiveItem it)
        {
            // An unregistered part name throws in getComponent before any instance is made; the
            // new instance gets its position only after it is created.
            EComponent resp = getComponent(it.part).createInstance();
            resp.setX(it.x);
            resp.setY(it.y);
            return resp;
        }
    }
}
