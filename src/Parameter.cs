/*
 * Holds one name/value setting and a visibility flag, with a copy constructor used wherever
 * parameter lists take snapshots or add entries. It also produces display forms: a name shortened
 * with an ellipsis to fit a pixel width, and a value masked with asterisks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
    public class Parameter
    {
        private String m_parametername;
        private String m_parametervalue;
        private bool m_blparametervisible;

        public Parameter()
        {
            m_parametername  = "";
            m_parametervalue = "";
            m_blparametervisible = true;
        }

        /// <summary>
        /// Strings are immutable, so the copy and the source stay independent once either is
        /// reassigned.
        /// </summary>
        public Parameter(Parameter a_parameter)
        {
            m_parametername     = a_parameter.Name;
            m_parametervalue    = a_parameter.Value;
            m_blparametervisible = a_parameter.Visible;
        }

        public Parameter(String a_parametername, String a_parametervalue)
        {
            m_parametername  = a_parametername;
            m_parametervalue = a_parametervalue;
            m_blparametervisible = true;
        }

        public Parameter(String a_parametername, String a_parametervalue, bool a_blparametersvisibility)
        {
            m_parametername = a_parametername;
            m_parametervalue = a_parametervalue;
            m_blparametervisible = a_blparametersvisibility;
        }


        public bool Visible
        {
            set
            {
                m_blparametervisible = value;
            }
            get
            {
                return (m_blparametervisible);
            }
        }

        public String Name
        {
            get 
            {
                return (m_parametername);
            }
            set
            {
                m_parametername = value;
            }
        }

        /// <summary>
        /// Measures with the Graphics of a temporary Control. A name that already fits within
        /// a_stringWidthMax comes back unchanged; otherwise one character is dropped per pass and
        /// the shorter text is remeasured with "..." appended until it fits.
        /// </summary>
        public String FormattedName(Font a_font, int a_stringWidthMax)
        {
            string returnname = m_parametername;
            using (Control CtrlToMeasureString = new Control())
            {
                using (Graphics g = CtrlToMeasureString.CreateGraphics())
                {
                    SizeF sizeName = g.MeasureString(returnname, a_font);

                    // Example: if "Temperature" is too wide, the loop tries "Temperatur...", then
                    // "Temperatu...", stopping at the first that fits. Once every character is
                    // gone, Substring throws on the empty string, the catch ends the loop, and the
                    // result is just "...".
                    while (sizeName.Width > (float)a_stringWidthMax)
                    {
                        try
                        {
                            returnname = returnname.Substring(0, returnname.Length - 1);
                            sizeName = g.MeasureString(returnname + "...", a_font);
                        }
                        catch { break; }

                    }
                }
            }
            // Equality means no character was removed, the only case returned without the
            // ellipsis.
            if (returnname == m_parametername)
                return m_parametername;

            return returnname + "...";
        }


        /// <summary>
        /// Returns one '*' per character, so only the value's length shows; an empty value gives an
        /// empty string.
        /// </summary>
        public static string GetHiddenParameterValue(string a_sValue)
        {
            string returnValue = "";
            foreach (char c in a_sValue.ToCharArray())
            {
                returnValue += '*';
            }
            return returnValue;
        }

        public String Value
        {
            set
            {
                m_parametervalue = value;
            }
            get
            {
                return m_parametervalue;
            }
        }


    }
}
