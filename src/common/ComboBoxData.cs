/*
 * Pairs a display text with a value string for list controls; both fields start empty, but the
 * constructor replaces both with its arguments, including null.
 */
namespace DalmeRex.common
{
    public class ComboBoxData
    {
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private string _value = string.Empty;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public ComboBoxData(string text, string value)
        {
            _text = text;
            _value = value;
        }
    }
}
