/*
 * Plain settable record of a name, a Pass string and a number.
 */
namespace Raldelio
{
    public class PrintCardData
    {
        public string Name { get; set; }
        public string Pass { get; set; }
        public int Num { get; set; }
        public PrintCardData()
        {
        }
    }
}
