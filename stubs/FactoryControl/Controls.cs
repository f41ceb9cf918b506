// Stand-in for the maker's FactoryControl assembly, not its code: its controls as plain WPF ones.
using System.Windows.Controls;

namespace FactoryControl
{
    public class CustomButton : Button
    {
    }

    public class CustomRadioButton : RadioButton
    {
    }
}
