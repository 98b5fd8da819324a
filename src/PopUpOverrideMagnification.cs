/*
 * Edits the vertical magnification override as an integer scaled by 10000. The constructor seeds
 * the spin from HostOverrides, or from the default when none is stored. The button handler either
 * commits the value (stored, written to the override files and announced through ClickEvent) or
 * reverts it, then hides the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpOverrideMagnification : PopUpNumericSpin
	{
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;
		private System.ComponentModel.IContainer components;

		public PopUpOverrideMagnification( Control a_controlParent, int a_iOffset )
		{
			SetTitle( ResourceString.LoadStr( "Y_MAG_ADJUST" ) );
			// UInt32.MaxValue is treated as "no override", so the spin starts at 10000, shown as
			// 1.000.
			if( HostOverrides.MagnificationY != UInt32.MaxValue )
				Value = (int)HostOverrides.MagnificationY;
			else
				Value = 10000; // 10000 is magic number
			// With the divisor of 10000, the range displays as 0.500 to 2.000, and each step of 10
			// displays as 0.001.
			SetRange( 5000, 20000 );
			SetIncrement( 10 );
			SetDivisor( 10000 );
			SetDecimalPlaces( 3 );
		}

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------

		private void PopUpOverrideMagnification_Load( object sender, EventArgs e )
		{
			PopUpNumericSpin_Load( sender, e );
		}

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------

		private void PopUpOverrideMagnification_Close( object sender, CancelEventArgs e )
		{
			GardeRia_Closing( sender, e );
		}

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------

		~PopUpOverrideMagnification( )
		{
			Dispose( false );
		}

		protected override void OnClickButton( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{
			if( a_buttoneventargs.Button == Utils.Button.Go )
			{
				// Stored unscaled: 1.250 on screen is saved as 12500, before the files are
				// rewritten.
				HostOverrides.MagnificationY = (uint)Value;
				HostOverrides.UpdateOverrideFiles( );
				if( ClickEvent != null )
					ClickEvent( this, new ButtonEventArgs( Utils.Button.None ) );
			}
			else if( a_buttoneventargs.Button == Utils.Button.Cancel )
				Value = HostOverrides.MagnificationY != UInt32.MaxValue ? (int)HostOverrides.MagnificationY : 10000;
			// Runs for every button, not only Go and Cancel.
			GardeRia_Hide( );
		}

		//-----------------------------------------------------------------------------
		//-----------------------------------------------------------------------------

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose( );
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Wires the Closing and Load handlers that forward to the base form.
		/// </summary>
		protected override void InitializeComponent()
		{
			SuspendLayout();
			//
			// PopUpMeterManagement
			//
			AutoScaleDimensions = new SizeF( 96F, 96F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScroll = false;
			ClientSize = new System.Drawing.Size( 638, 455 );
			Menu = null;
			Name = "PopUpMeterManagement";
			Text = "PopUpMeterManagement";
			Closing += new System.ComponentModel.CancelEventHandler( PopUpOverrideMagnification_Close );
			Load += new System.EventHandler( PopUpOverrideMagnification_Load );
			ResumeLayout( false );
		}
	}
}
