/*
 * A TextBox that carries caller-set data and an index, unset as null and int.MinValue.
 */
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    public class TextBoxPlus : TextBox
    {
        public object UserData = null;
        public int UserIndex = int.MinValue;
    }
}
