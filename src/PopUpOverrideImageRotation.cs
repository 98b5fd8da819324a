/*
 * Lets the operator pick one of nine post-scan rotation settings, and writes the choice to
 * HostOverrides.ImageRotation only when Go is pressed. On Load the current override is copied into
 * m_ImageRotation. InitializeList then builds m_groups through CreateButtons and hands it to a new
 * ItemScroll. Clicking a list item only changes the pending m_ImageRotation. Any button hides the
 * form, but only Go copies the pending value back and raises ClickEvent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace EvteTo
{
  /// <summary>
  /// Summary description for PopUpOverrideImageRotation.
  /// </summary>
  public class PopUpOverrideImageRotation : GardeRia
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Backing delegate for ClickEvent; it is invoked only after a Go press has committed the
    /// rotation.
    /// </summary>
    private ButtonEventArgs.ButtonEventHandler bh;
    /// <summary>
    /// Pending rotation value. It starts as HostOverrides.ImageRotation at Load and is overwritten
    /// by each item click, but it reaches HostOverrides only on Go.
    /// </summary>
    private uint m_ImageRotation;

    /// <summary>
    /// Disposes the designer container only when called with true; the finalizer passes false, so
    /// the container is skipped during finalization.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    protected override void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = false;
      this.ClientSize = new System.Drawing.Size(638, 455);
      this.Menu = null;
      this.Name = "PopUpOverrideImageRotation";
      this.Text = "PopUpOverrideImageRotation";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideImageRotation_Closing);
      this.Load += new System.EventHandler(this.PopUpOverrideImageRotation_Load);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Occurs when a button is clicked.
    /// </summary>
    public event ButtonEventArgs.ButtonEventHandler ClickEvent
    {
      // Synchronized locks on the form instance, so concurrent subscribe and unsubscribe calls
      // cannot lose part of the combined delegate.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add{bh += value;}
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove{bh -= value;}
    }

    // Constructor
    public PopUpOverrideImageRotation (System.Windows.Forms.Control a_controlParent, int a_iOffset)
    {
      // Only the title is set here; the list is built later in the Load handler, after
      // HostOverrides has been read.
      SetTitle(ResourceString.LoadStr("POST_SCAN_ROTATION"));
    }

    /// <summary>
    /// Rebuilds the list from scratch. It can run more than once because any earlier ItemScroll is
    /// unhooked and disposed first, so OnClickItem is never subscribed twice.
    /// </summary>
    private void InitializeList()
    {
      if(m_itemscroll != null)
      {
        m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
        m_itemscroll.Dispose();
        m_itemscroll = null;
      }
      // CreateButtons must run before SetItems, because it replaces m_groups with the new entries
      // that SetItems receives.
      CreateButtons();
      m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true);
      m_itemscroll.Click += new System.EventHandler(this.OnClickItem);
      m_itemscroll.SetItems(m_groups);    
    }
    
    private void PopUpOverrideImageRotation_Load(object sender, System.EventArgs e)
    {
      GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
      // The snapshot is taken before the list is built, so the pending value and the preselected
      // entry both come from the same override value.
      m_ImageRotation = HostOverrides.ImageRotation;
      InitializeList();
    }

    private void PopUpOverrideImageRotation_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      GardeRia_Closing(sender, e);
    }

    /// <summary>
    /// Passes false so that only the unmanaged path of Dispose runs and the components container is
    /// left alone.
    /// </summary>
    ~PopUpOverrideImageRotation()
    {
      Dispose(false);
    }

    /// <summary>
    /// The form is hidden for every button. Any button other than Go leaves HostOverrides
    /// untouched, so item clicks made in the pop-up are dropped.
    /// </summary>
    protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
    {           
      GardeRia_Hide();
      object item = m_groups.Entries[m_itemscroll.HighlightedIndex];

      if(a_buttoneventargs.Button == Utils.Button.Go)
      {
        HostOverrides.ImageRotation = m_ImageRotation;
  
        if(bh != null)
        {
          // Listeners are notified with Button.None rather than the button that was pressed.
          bh(this,new ButtonEventArgs(Utils.Button.None));
        }   
      }
    }

    /// <summary>
    /// Takes the ScanSetting of the highlighted entry as the pending rotation; every entry that
    /// CreateButtons builds is an Items radio button.
    /// </summary>
    protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
    {     
      Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;

      // Get the selected value from the button
      m_ImageRotation = (uint)(item.ScanSetting);
    }

    /// <summary>
    /// Builds nine radio entries in a fixed display order whose values are not ascending:
    /// 0xFFFFFFFF (APPLICATION_SETTING), 0, 4, 5, 6, 7, 1, 2, 3. The entry whose value equals
    /// HostOverrides.ImageRotation is selected, and its list position becomes Highlight. For
    /// example, a current value of 5 is the fourth entry, so Highlight is 3. A value that matches
    /// none of them selects nothing and leaves Highlight as new Groups() set it.
    /// </summary>
    private void CreateButtons()
    {
      // Disposes the group from an earlier build before it is replaced.
      if(m_groups != null)
      {
        m_groups.Dispose();
        m_groups = null;
      }

      m_groups = new Groups();
      m_groups.Type = Groups.GroupType.PopUpBwThres;
      m_groups.Title = ResourceString.LoadStr("POST_SCAN_ROTATION");
      m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
      m_groups.Entries = new ArrayList();

      Items item;	
      item = new Items(Items.ItemStyle.RadioButton, (uint)0xFFFFFFFF, m_groups);
      item.Description = ResourceString.LoadStr("APPLICATION_SETTING");

      if(HostOverrides.ImageRotation == 0xFFFFFFFF)
      {
        item.Selected = true;
        m_groups.Highlight = 0;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 0, m_groups);
      item.Description = ResourceString.LoadStr("NONE");

      if(HostOverrides.ImageRotation == 0)
      {
        item.Selected = true;
        m_groups.Highlight = 1;
      }

      m_groups.Entries.Add(item);

      // Values 4 to 7 come before 1 to 3. Highlight positions 2 to 5 therefore hold values 4 to 7,
      // and positions 6 to 8 hold values 1 to 3.
      item = new Items(Items.ItemStyle.RadioButton, 4, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_AUTOMATIC");

      if(HostOverrides.ImageRotation == 4)
      {
        item.Selected = true;
        m_groups.Highlight = 2;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 5, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_AUTOMATIC_90");

      if(HostOverrides.ImageRotation == 5)
      {
        item.Selected = true;
        m_groups.Highlight = 3;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 6, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_AUTOMATIC_180");

      if(HostOverrides.ImageRotation == 6)
      {
        item.Selected = true;
        m_groups.Highlight = 4;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 7, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_AUTOMATIC_270");

      if(HostOverrides.ImageRotation == 7)
      {
        item.Selected = true;
        m_groups.Highlight = 5;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 1, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_90");

      if(HostOverrides.ImageRotation == 1)
      {
        item.Selected = true;
        m_groups.Highlight = 6;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 2, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_180");

      if(HostOverrides.ImageRotation == 2)
      {
        item.Selected = true;
        m_groups.Highlight = 7;
      }

      m_groups.Entries.Add(item);

      item = new Items(Items.ItemStyle.RadioButton, 3, m_groups);
      item.Description = ResourceString.LoadStr("ROTATE_270");

      if(HostOverrides.ImageRotation == 3)
      {
        item.Selected = true;
        m_groups.Highlight = 8;
      }

      m_groups.Entries.Add(item);    
    }
  }
}
