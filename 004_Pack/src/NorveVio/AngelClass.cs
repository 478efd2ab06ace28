/*
 * Holder for an Angel value and a Scale, both doubles.
 */
using System.Windows;
using System.Windows.Forms;


namespace NorveVio
{
    public class AngelClass
    {
        public double Angel { get; set; }
        public double Scale { get; set; }
    }
}
