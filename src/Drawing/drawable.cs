/*
 * Contract for anything that paints itself onto a supplied Graphics surface.
 */
using System.Drawing;
namespace SLoS.Drawing
{
    public interface drawable
    {
        void draw(Graphics g);
    }
}
