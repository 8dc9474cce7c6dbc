/*
 * Holds one Charasteristic as plain settable properties: an id, a cost, display text, sort text
 * and effect text. Nothing validates the values, and a new instance has null strings and zero
 * numbers.
 */
namespace Raldelio
{
    public class Charasteristic
    {
        private int _id;
        public int _cost;
        private string _display_str;
        private string _sort_str;
        private string _effect;

        public int Id { get => _id; set => _id = value; }
        public int Cost { get => _cost; set => _cost = value; }
        public string DisplayStr { get => _display_str; set => _display_str = value; }
        public string SortStr { get => _sort_str; set => _sort_str = value; }
        public string Effect { get => _effect; set => _effect = value; }



        public Charasteristic()
        {

        }

    }
}
