// Stand-in for the WPF Toolkit's input assembly (System.Windows.Controls.Input.Toolkit), which is not served here:
// its AutoCompleteBox as an editable ComboBox, which offers the ItemsSource, SelectedItem, Text and SelectionChanged that Cihaz Takip uses.
namespace System.Windows.Controls
{
    public class AutoCompleteBox : ComboBox
    {
        public AutoCompleteBox()
        {
            IsEditable = true;
        }
    }
}
