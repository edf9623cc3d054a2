/*
 * Maps an integer protocol-type value from a WPF binding to a Visibility, showing the element for
 * the two profinet input box types and collapsing it when no sub rack is set.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Quabelix.Converter
{
    class Converter_Types_to_visibility_on_profinet : System.Windows.Data.IValueConverter
    {   
        public object Convert(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            //当类型为 数字类型输入框,开始类型输入框 显示 否则显示第一个输入框
            Visibility ret = Visibility.Visible;
            // The bound value must be a boxed int or int-backed enum; null or any other boxed type
            // makes this unboxing cast throw.
            switch ((int)o)
            {
                case (int)Communication_Protocol_SIMATICConnectorEndpoint.hmi_connect_protocol_type_enum.profinet_IntegerInputBox_Type:
                    {
                        ret = Visibility.Visible;
                        break;
                    }
                case (int)Communication_Protocol_SIMATICConnectorEndpoint.hmi_connect_protocol_type_enum.profinet_StartInputBox_Type:
                    {
                        ret = Visibility.Visible;
                        break;
                    }
                case (int)Communication_Protocol_SIMATICConnectorEndpoint.hmi_connect_protocol_type_enum.sub_rack_none:
                    {
                        // Collapsed rather than Hidden, so the element also gives up its layout
                        // space.
                        ret = Visibility.Collapsed;
                        break;
                    }
                default:
                    return true;
            }
            return ret;
        }

        public object ConvertBack(object o, Type type, object para, System.Globalization.CultureInfo culture)
        {
            // No value is converted back to the source, so this converter only serves the
            // source-to-view direction.
            return null;
        }
    }



}
