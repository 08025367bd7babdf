/*
 * Pairs an integer with a suffix and keeps a UI Text showing the two joined; a value of -1 clears
 * the text and counts as not valid.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class DateTimeGrid
    {
        private string _desc;

        private int _value;
        public int value
        {
            get { return _value; }
            set { 
                _value = value;
                text.text = GetForamtString(value);
            }
        }
        
        public Text text;

        public DateTimeGrid(string desc, Text text, int value)
        {
            _desc = desc;
            this.text = text;
            // Assigned through the property after text is set, so the label is filled at once
            // without touching a null Text.
            this.value = value;
        }

        public bool IsValid()
        {
            return value != -1;
        }

        private string GetForamtString(int value)
        {
            if (value == -1)
            {
                return string.Empty;
            }

            return value + _desc;
        }
    }
}
