/*
 * Wraps ButtonsBase with this assembly's resources and a fixed look. Border, highlight key, label
 * colour and text size are set first. Create then builds the button from up, down and optional
 * highlight graphics named under the EvteTo.Resources prefix, at the given offset. The SetKeyEvent
 * overloads turn a Utils.Button into a key type before handing it to the base.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace EvteTo
{

	public class Buttons : EvteTo.ButtonsBase
	{
	   /// <summary>
	   /// Shorter form for a button with no highlight graphics; it passes null for both.
	   /// </summary>
	   public Buttons (Control a_controlParent, string a_strGraphicUp, string a_strGraphicDown, Int32 a_iOffsetX, Int32 a_iOffsetY)
	   : this (a_controlParent, a_strGraphicUp, a_strGraphicDown, null, null, a_iOffsetX, a_iOffsetY)
	   {
	   }

	   public Buttons (Control a_controlParent, string a_strGraphicUp, string a_strGraphicDown, string a_strGraphicHighlightUp, string a_strGraphicHighlightDown, Int32 a_iOffsetX, Int32 a_iOffsetY)
	   : base (Assembly.GetExecutingAssembly (), a_controlParent)
	   {
			 BorderButtonGraphic = 8;
			 HighlightKey		 = EvteTo.Utils.GetKeyType (EvteTo.Utils.Button.Select);
			 TextColor			 = EvteTo.Utils.colorLABEL_TEXT;
			 TextPointSize		 = 14;
			 if (EvteTo.Utils.Scale)
			 {
				  // With scaling on, 14 becomes 3*14/4 = 42/4 = 10 in integer division.
				  TextPointSize = 3*TextPointSize/4;
			 }
			 ScaleNumerator		 = EvteTo.Utils.Scale ? 1 : 1;
			 ScaleDenominator	 = EvteTo.Utils.Scale ? 1 : 1;
			 GraphicPrefix      = "EvteTo.Resources.";
			 Create (a_strGraphicUp, a_strGraphicDown, a_strGraphicHighlightUp, a_strGraphicHighlightDown, a_iOffsetX, a_iOffsetY);
	   }

	   ~Buttons ()
	   {
	      Dispose (false);
	   }

	   public void SetKeyEvent (Control a_controlParent, EvteTo.Utils.Button a_button)
	   {
	      base.SetKeyEvent (a_controlParent, EvteTo.Utils.GetKeyType (a_button));
	   }

	   public void SetKeyEvent (Control a_controlParent, EvteTo.Utils.Button a_button, bool a_blKeyUp)
	   {
	      base.SetKeyEvent (a_controlParent, EvteTo.Utils.GetKeyType (a_button), a_blKeyUp);
	   }
	}
}
