/*
 * Debug row that edits an int or float field of obj through reflection. Init shows the field's
 * name in upper case and its value, and wires the two buttons to add or subtract step within
 * [minimum, maximum].
 */
using System.Reflection;
using ServersideGameCode.Boosts;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class DebugIncDec : WinNGUIElement
    {
        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private UILabel _value;
        [SerializeField]
        private UIButton _increment;
        [SerializeField]
        private UIButton _decrement;

        /// <summary>
        /// field must hold an int, because the handlers unbox it with (int) on every click; obj may
        /// be null for a static field.
        /// </summary>
        public void InitInt(int minimum, int maximum, int step, object obj, FieldInfo field)
        {
            _name.text = field.Name.ToUpper();
            _value.text = field.GetValue(obj).ToString();
            // The field is read again on each click, so outside changes are picked up. A step that
            // would leave the range is dropped rather than clamped: with min 0, max 10 and step 3,
            // a value of 9 stays 9.
            _increment.onClick.Add(new EventDelegate(delegate
            {
                var value = (int)field.GetValue(obj) + step;
                if (value <= maximum)
                {
                    field.SetValue(obj, value);
                    _value.text = value.ToString();
                }
            }));
            _decrement.onClick.Add(new EventDelegate(delegate
            {
                var value = (int)field.GetValue(obj) - step;
                if (value >= minimum)
                {
                    field.SetValue(obj, value);
                    _value.text = value.ToString();
                }
            }));
        }

        /// <summary>
        /// Same rules as InitInt, with the field unboxed as float.
        /// </summary>
        public void InitFloat(float minimum, float maximum, float step, object obj, FieldInfo field)
        {
            _name.text = field.Name.ToUpper();
            _value.text = field.GetValue(obj).ToString();
            _increment.onClick.Add(new EventDelegate(delegate
            {
                var value = (float)field.GetValue(obj) + step;
                if (value <= maximum)
                {
                    field.SetValue(obj, value);
                    _value.text = value.ToString();
                }
            }));
            _decrement.onClick.Add(new EventDelegate(delegate
            {
                var value = (float)field.GetValue(obj) - step;
                if (value >= minimum)
                {
                    field.SetValue(obj, value);
                    _value.text = value.ToString();
                }
            }));
        }
    }
}
