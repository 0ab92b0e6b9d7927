/*
 * A WPF control for choosing a class number: a combo box lists the numbers 0 to 14, each with its
 * palette color, and a rectangle shows the color of whatever text is in the box. The TeklaClass
 * dependency property and the combo box text follow each other. Setting the property writes the
 * text, and a text change refreshes the rectangle and writes the property back. UseBlackColor
 * shows or hides item 0, and that visibility also decides whether a typed 0 gets a rectangle.
 * Mouse handlers change the cursor and focus the box on clicks away from the drop-down arrow.
 */
using System;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;


namespace pelnovel

{
    /// <summary>
    /// Interaction logic for PaletteWPF.xaml
    /// </summary>
    public partial class PaletteWPF : UserControl
    {
        /// <summary>
        /// Sets how many items the constructor builds, numbered 0 through 14.
        /// </summary>
        const int numberOfClasses = 15;

        #region DependecyProperty

        /// <summary>
        /// The default is an empty string, which does not parse as a number, so the rectangle
        /// starts hidden once SetColorRectangle runs.
        /// </summary>
        public static readonly DependencyProperty TeklaClassProperty =
            DependencyProperty.Register(
                "TeklaClass",
                typeof(string),
                typeof(PaletteWPF),
                new UIPropertyMetadata(String.Empty, new PropertyChangedCallback(TeklaClassChangedHandler)));

        /// <summary>
        /// The default of true matches item 0, which is created visible.
        /// </summary>
        public static readonly DependencyProperty UseBlackColorProperty =
            DependencyProperty.Register(
                "UseBlackColor",
                typeof(bool),
                typeof(PaletteWPF),
                new UIPropertyMetadata(true, new PropertyChangedCallback(UseBlackColorChangedHandler)));

        #endregion

        #region Constructor
        public PaletteWPF()
        {
            InitializeComponent();
            for (int i = 0; i < numberOfClasses; i++)
            {
                // Item 0 gets black because GetColorFromTeklaColorPallet maps every id at or below
                // 0 to black.
                coloredComboBox.Items.Add(new ColorItem(i));
            }
        }
        #endregion
        #region Event
        public static void TeklaClassChangedHandler(DependencyObject sender,
                                               DependencyPropertyChangedEventArgs e)
        {
            PaletteWPF palette = (PaletteWPF)sender;

            // SetColorRectangle is called after the text is written, so the rectangle reflects the
            // new value.
            palette.coloredComboBox.Text = e.NewValue.ToString();

            palette.SetColorRectangle();

        }

        public static void UseBlackColorChangedHandler(DependencyObject sender,
                                       DependencyPropertyChangedEventArgs e)
        {
            PaletteWPF palette = (PaletteWPF)sender;

            ((ColorItem)palette.coloredComboBox.Items[0]).ItemVisibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        private void coloredComboBox_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Mouse.OverrideCursor applies to the whole application, so the override set in
            // PreviewMouseMove must be cleared when the pointer leaves.
            Mouse.OverrideCursor = null;
        }

        private void ColoredComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(coloredComboBox);

            //Check if mouse is on text and not on the arrow of the combo box
            if (IsPositionOverText(position) && (coloredComboBox.ActualWidth - position.X) > 20)
            {
                //Focus only on click
                coloredComboBox.Focus();
                // Marking the press handled keeps the combo box's own mouse-down handling from
                // running for presses on the text area.
                e.Handled = true;
            }                      
        }

        private void ColoredComboBox_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var position = e.GetPosition(coloredComboBox);

            //Check if mouse is on text and not on the arrow of the combo box
            if (IsPositionOverText(position))
            {
                // Uses the same 20-pixel rule as the press handler: IBeam over the editable part,
                // Hand over the arrow strip.
                System.Windows.Input.Mouse.OverrideCursor = ((coloredComboBox.ActualWidth - position.X) > 20) ? Cursors.IBeam : Cursors.Hand;
            }
            else
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        private void coloredComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetColorRectangle();
            // Because the getter reads the text, this write only pushes the text into the
            // dependency property and raises PropertyChanged.
            TeklaClass = coloredComboBox.Text;
        }
        #endregion

        #region Property
        /// <summary>
        /// The getter returns the live combo box text instead of GetValue, so it can differ from
        /// the stored value until a text change writes it back.
        /// </summary>
        public string TeklaClass
        {
            get
            {
                return coloredComboBox.Text;
            }
            set
            {
                SetValue(TeklaClassProperty, value);
                // CallerMemberName fills in "TeklaClass", so INotifyPropertyChanged listeners are
                // notified along with the dependency property system.
                NotifyPropertyChanged();
            }
        }

        public bool UseBlackColor
        {
            get
            {
                return ((ColorItem)coloredComboBox.Items[0]).ItemVisibility == Visibility.Visible;
            }
            set
            {
                SetValue(UseBlackColorProperty, value);
                NotifyPropertyChanged();
            }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Ids at or below 0 give black, and positive ids cycle through 14 colors. For example, 1
        /// and 15 both give index 0, and 14 gives index 13.
        /// </summary>
        public static Color GetColorFromTeklaColorPallet(int colorID)
        {
            if (colorID <= 0)
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
            colorID = (colorID - 1) % 14;
            switch (colorID)
            {
                case 0: return Color.FromRgb(0x9D, 0x9D, 0xA9);
                case 1: return Color.FromRgb(0xE7, 0x53, 0x5C);
                case 2: return Color.FromRgb(0x5B, 0x97, 0x23);
                case 3: return Color.FromRgb(0x1E, 0X43, 0x83);
                case 4: return Color.FromRgb(0X21, 0xCA, 0x9C);
                case 5: return Color.FromRgb(0xFF, 0XE5, 0x00);
                case 6: return Color.FromRgb(0x92, 0X38, 0xB1);
                case 7: return Color.FromRgb(0xB5, 0X67, 0x33);
                case 8: return Color.FromRgb(0xC0, 0X29, 0x8D);
                case 9: return Color.FromRgb(0xAE, 0XC7, 0x66);
                case 10: return Color.FromRgb(0x0C, 0X8A, 0xCF);
                case 11: return Color.FromRgb(0xAF, 0X81, 0xC0);
                case 12: return Color.FromRgb(0xF4, 0XB1, 0x00);
                case 13: return Color.FromRgb(0x3D, 0X00, 0xA3);
                default: return Color.FromRgb(0x00, 0X00, 0x00);
            }
        }

        public void SetColorRectangle()
        {
            int tempID;
            // A positive number always shows a color, even past 14, because the palette wraps:
            // "20" gives index 19 % 14 = 5. A 0 shows black only while item 0 is visible. Negative
            // or non-numeric text hides the rectangle.
            if (int.TryParse(coloredComboBox.Text, out tempID)
                && (tempID > 0 || (tempID == 0 && TeklaClassIsDocumentColor())))
            {
                var colorBrush = new SolidColorBrush(GetColorFromTeklaColorPallet(tempID));
                RectangleCurrentColor.Fill = colorBrush;
                RectangleCurrentColor.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden keeps the rectangle's layout space, so the combo box does not shift when
                // the color disappears.
                RectangleCurrentColor.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Tests whether the point lies within the combo box's actual bounds, with the edges
        /// counted as inside.
        /// </summary>
        private bool IsPositionOverText(System.Windows.Point point)
        {
            double minHeight = 0;
            double minWidth = 0;
            return (point.X >= minWidth && point.X <= coloredComboBox.ActualWidth) && (point.Y >= minHeight && point.Y <= coloredComboBox.ActualHeight);
        }

        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This is the same test as the UseBlackColor getter, so hiding item 0 also stops 0 from
        /// showing a color.
        /// </summary>
        private bool TeklaClassIsDocumentColor()
        {
            return ((ColorItem)coloredComboBox.Items[0]).ItemVisibility == Visibility.Visible;
        }
        #endregion

        #region PropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Holds one combo box entry's number, brush and visibility, and each setter raises
        /// PropertyChanged so listeners see the change.
        /// </summary>
        private class ColorItem : INotifyPropertyChanged
        {
            #region Property
            public int ClassNumber
            {

                get
                {
                    return _classNumber;
                }
                set
                {
                    _classNumber = value;
                    RaisePropertyChanged();
                }
            }

            public SolidColorBrush ItemBrush
            {
                get
                {
                    return _itemBrush;
                }

                set
                {
                    _itemBrush = value;
                    RaisePropertyChanged();
                }
            }

            public Visibility ItemVisibility
            {
                get
                {
                    return _itemVisibility;
                }

                set
                {
                    _itemVisibility = value;
                    RaisePropertyChanged();
                }
            }
            #endregion

            #region Methods
            protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String info = null)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            #endregion

            #region Constructor
            internal ColorItem(int classNumber)
            {
                // Each setter raises PropertyChanged here too, but nothing can have subscribed yet
                // during construction.
                var colorBrush = new SolidColorBrush(GetColorFromTeklaColorPallet(classNumber));

                ItemBrush = colorBrush;
                ClassNumber = classNumber;
                ItemVisibility = Visibility.Visible;
            }
            #endregion

            #region Attributes
            int _classNumber;
            SolidColorBrush _itemBrush;
            Visibility _itemVisibility;
            #endregion

            #region INotifyPropertyChanged interface members
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion
        }

    }

}
