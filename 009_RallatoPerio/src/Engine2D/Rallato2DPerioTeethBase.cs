/*
 * Abstract Windows Forms control that lays out and paints a 32-tooth periodontal chart in 2D, and
 * leaves initialization, pocket-depth drawing, selection handling and view-change handling to
 * subclasses. Setting PerioView chooses which teeth are visible and how they fall into rows and
 * columns. ResizeTeethWindows then fits the chart into the client area (or a virtual print size),
 * rebuilds the model-to-pixel matrix and places each visible tooth cell. Mouth data comes in
 * through the Mouth filter, and each change event reruns PaintMouth, which clears and rebuilds the
 * treatments of every listed tooth, including bridge connector lines between pontics and
 * retainers. An injected preferences provider chooses the tooth image set and whether gum lines
 * are reversed, and helper methods map paint types to fill styles, pens, database codes and status
 * bitmaps.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Rallato.PerioResources;
using Rallato.PORep;
using Rallato.PORep.Chart;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Common.POAssist;
using Rallato.Common.Perio;
using Rallato.Common.Perio.Dialogs;
using Rallato.Perio.Common;
using Rallato.Perio.DataGrid;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.Engine2D
{
	/// <summary>
  /// Summary description for Rallato2DPerioTeethBase.
	/// </summary>
	public abstract class Rallato2DPerioTeethBase : System.Windows.Forms.UserControl
	{
    #region Fields - Public
    //Public - needed for UI chart image printing
    public PerioToothImages m_Images;
    #endregion
    #region Field Decl - Protected

    /// <summary>
    /// Horizontal margin in pixels on each side of the chart, recomputed by
    /// CalculateTotalTeethWindowRect: in data view it is the client (or virtual) width divided by
    /// m_pdbf.DataViewFactor, otherwise zero.
    /// </summary>
    protected int BorderSpaceX;
    /// <summary>
    /// Slot i holds the tooth at one-based position i + 1. InitTeeth fills all 32 slots, and most
    /// methods here cast and dereference the entries without null checks.
    /// </summary>
    protected PerioTooth2D[] m_ToothCollection = new PerioTooth2D[32];
    /// <summary>
    /// SetTeethImageSet compares the requested set with this value to decide between re-selecting
    /// the image set and rerunning the subclass Init.
    /// </summary>
    protected EToothSets m_CurrentToothSet;
    /// <summary>
    /// Implant bitmaps loaded by SetImplantImages; DrawImplant reads indices 0 to 3 and casts each
    /// one to Bitmap.
    /// </summary>
    protected ArrayList	 m_ImplantImages;
    /// <summary>
    /// Size of one tooth cell from the last ResizeTeethWindows call; it stays 1 by 1 until the
    /// first layout.
    /// </summary>
    protected Size	m_ToothWindowSize = new Size(1,1);
    /// <summary>
    /// Fitted chart area in client coordinates, as returned by CalculateTotalTeethWindowRect; the
    /// tooth cells are laid out inside it.
    /// </summary>
    protected RectangleF m_TeethRect;
    /// <summary>
    /// Maps chart model units to pixels. CalculateTotalTeethWindowRect resets it to a uniform scale
    /// followed by a translation to the arch origin.
    /// </summary>
    protected Matrix m_Matrix = new Matrix();
    protected bool m_ShowClinicalAttachmentLevel = true;
    protected bool m_ShowProbeDepth = true;
    protected bool m_ShowGingivalMargin = true;
    
    //      Let's initialize a new array of structs here. This will prevent us
    //      from having to allocate new structs during each paint
    protected TreatmentDrawingTools[] m_DrawingTools = new TreatmentDrawingTools[5];
    /// <summary>
    /// Current view. The PerioView setter keeps it in step with the row and column styles and with
    /// tooth visibility, so writing the field directly skips all of that.
    /// </summary>
    public    EPerioViewFlavor m_PerioView;
    /// <summary>
    /// In data view a side border is reserved in the layout and implants are drawn from the smaller
    /// data-view boxes.
    /// </summary>
    protected bool m_DataView = false;
    /// <summary>
    /// Row style: Both puts the upper and lower arches in two rows, while Upper or Lower gives a
    /// single row. It also sets the vertical origin of m_Matrix.
    /// </summary>
    protected ControlHorizontalStyle m_HorizontalStyle = ControlHorizontalStyle.Both;
    /// <summary>
    /// Column style: Both gives 16 columns, SingleTooth gives 1 and Left or Right gives 8. It also
    /// sets the horizontal origin of m_Matrix.
    /// </summary>
    protected ControlVerticalStyle m_VerticalStyle = ControlVerticalStyle.Both;

    protected int m_GingivalLineSize;

    /// <summary>
    /// Backing source for VP; InjectVisualPreferencesProvider replaces it and moves the change
    /// subscription along with it.
    /// </summary>
    protected IVisualPreferencesProvider m_prefProvider = null;

    //Used for Printing and Faxing
    protected bool m_VirtualDraw;
    /// <summary>
    /// While m_VirtualDraw is set, this size takes the place of ClientSize in every step of
    /// CalculateTotalTeethWindowRect, so the chart can be laid out for an output of another size.
    /// </summary>
    protected Size m_VirtualClientSize;

    // font size calculator for data toggle labels.
    protected FontSizeCalc fontSizeCalculator = new FontSizeCalc();

    /// <summary>
    /// Display toggles read by GetBitmapForBleedingSuppuration when it chooses which status image
    /// to return.
    /// </summary>
    protected bool m_ShowBleeding = true;
    protected bool m_ShowSuppuration = true;

    /// <summary>
    /// Supplies DataViewFactor, the integer divisor of the width used for the data-view border; a
    /// factor of zero would throw on that integer division.
    /// </summary>
    protected PerioDataBorderFactor m_pdbf;

    /// <summary>
    /// Pixels per gingival unit. DrawLingualLine multiplies each site value by it to move line
    /// points up or down.
    /// </summary>
    protected float m_TransGingivalLineSize;

    protected System.ComponentModel.Container components;

    /// <summary>
    /// Scale factors returned together with the bleeding and suppuration images.
    /// </summary>
    protected BitmapSizeFactors m_bsf;

    #endregion

    #region Event registering...
    //Because we are disconnecting from the individual objects
    //that produce the event
    protected ViewDataChangedEventHandler OnViewDataChanged;
    #endregion
    
    #region Constructors and Destructor
    /*----------------------------------------------------------------------
    |   Constructors and Destructor
    ----------------------------------------------------------------------*/
    public Rallato2DPerioTeethBase() 
    {
      // With no mouth data, SetTreatments and PaintMouth return early until Mouth is assigned.
      m_ChartMouthFilter = null;
      OnViewDataChanged += new ViewDataChangedEventHandler(ViewDataChanged);
    }

    /// <summary>
    /// Designer components are released only on explicit disposal; the finalizer path goes straight
    /// to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }
    #endregion

    #region Initialization of control - also handles setting size...
    /// <summary>
    /// Implemented by subclasses. SetTeethImageSet calls it with the current data-view flag when a
    /// tooth set other than the current one is requested.
    /// </summary>
    protected abstract void Init(bool aDataView);

    /// <summary>
    /// Creates one Tooth2D for each index 0 to 31 and parents it to this control. It must run
    /// before selection, visibility or layout code, since those cast and dereference the entries.
    /// </summary>
    protected void InitTeeth()
    {
      for (short i = 0; i < 32; i++)
      {
        m_ToothCollection[i] = new Tooth2D(i);
        m_ToothCollection[i].Parent = this;
      }
    }
    #endregion

    #region Functions...
    // Let's draw an implant
    public void DrawImplant(int image, int InternalToothNum, Graphics g, Matrix matrix, bool InvertLingual, bool useNewColor, Color newColor)
		{
			// InternalToothNum is one-based and out-of-range teeth draw nothing. Teeth 17 to 32
			// use the next bitmap, so image 0 for tooth 20 becomes 1. Only resulting indices 0 to
			// 3 are drawn.
			if (InternalToothNum < 1 || InternalToothNum > 32) return;

			if (InternalToothNum > 16)
				image++;

			// Define how we are going to draw implant				
      if (image >=0 && image < 4) 
      {
        Bitmap bmp = m_ImplantImages[image] as Bitmap;

        //Figure out the right height and width to draw the image
        PointF[] p = new PointF[2];
        p[0] = new PointF(0,0);
        if (m_DataView)
          p[1] = new PointF(32, 96); //11*3
        else
          p[1] = new PointF(48, 142);//11*4.35,16*4.35

        // Transforming a box anchored at the origin turns model size into pixel size. With a
        // uniform scale of 0.25 the normal-view 48 by 142 becomes 12 by 35.5, and Math.Abs keeps
        // it positive if the matrix flips an axis.
        matrix.TransformPoints(p);
        float width = Math.Abs(p[1].X - p[0].X);
        float height = Math.Abs(p[1].Y - p[0].Y);

        //The center of gravity for the left and right looks messed up if we use x, but looks great in y
        if (m_DataView)
        {
          // The position comes from a second box centred on x = 0 in model units, which puts the
          // implant horizontally on the matrix origin and at a band that depends on the view.
          p[0].X = -16;
          p[0].Y = 219;
          p[1].X = 16;
          p[1].Y = 314;
        }
        else
        {
          p[0].X = -24;
          p[0].Y = 177;
          p[1].X = 24;
          p[1].Y = 323;
        }

        matrix.TransformPoints(p);

        // The top-left corner is the smaller of the two transformed corners, so a mirrored matrix
        // still gives a valid rectangle. Its size comes from the first transform.
        RectangleF r = new RectangleF(Math.Min(p[0].X, p[1].X), Math.Min(p[0].Y, p[1].Y), width, height);
        g.DrawImage(bmp, r);
      }
    }

    /// <summary>
    /// Creates the list on first use and lets SharedResources fill it by ref. The list needs at
    /// least four entries for every index DrawImplant may read.
    /// </summary>
    protected void SetImplantImages()
		{
      // Initialize array if not already initialized
      if (m_ImplantImages == null)
        m_ImplantImages = new ArrayList();

      SharedResources.GetImplantBmpSet(ref m_ImplantImages);
    }

    /// <summary>
    /// Handler for the provider's change event: it reloads the tooth image set when preferences
    /// exist, then repaints this control and its child controls.
    /// </summary>
    protected void VisualPreferencesProvider_VisualPreferenceChanged(object sender)
    {
      //Update the Images
      if (VP != null)
        SetTeethImageSet(VP.ToothStyle);
   
      this.Invalidate(true);
    }
    #endregion

    #region Property Manipulation...
    /// <summary>
    /// Width of one tooth cell from the most recent ResizeTeethWindows call.
    /// </summary>
    public int ToothWindowWidth 
    {
      get { return m_ToothWindowSize.Width; }
    }

    public int ToothWindowHeight 
    {
      get { return m_ToothWindowSize.Height; }
    }

    public bool ShowGingivalMargin 
    {
      get { return m_ShowGingivalMargin; }
      set {m_ShowGingivalMargin = value;}
    }
    public bool ShowClinicalAttachmentLevel 
    {
      get { return m_ShowClinicalAttachmentLevel; }
      set {m_ShowClinicalAttachmentLevel = value;}
    }

    /// <summary>
    /// Returns null when no provider or preferences are set.
    /// </summary>
    protected IVisualPreferences VP 
    {
      get 
      {
        if (m_prefProvider != null && m_prefProvider.VisualPreferences != null)
          return m_prefProvider.VisualPreferences;

        return null;
      }
    }
    
    public EPerioViewFlavor PerioView 
    {
      get { return m_PerioView; }
      set 
      {

        //Do Nothing if we don't have to
        if (value == m_PerioView) return;
        // NoView is ignored, which leaves the previous view active.
        if (value == EPerioViewFlavor.NoView) return;
        // -1 tells SetTeethVisibleForSelectedView that this is a multi-tooth view; only the
        // single-tooth default branch below replaces it.
        int viewedTooth = -1;

        // The selection is cleared first, so OnSelectionChanged may fire before the view actually
        // changes.
        SelectedToothPositions = null;
        m_PerioView = value;

        //  We need to handle the changing of the view when
        //  the mouth type is changed
        OnViewDataChanged();

        // Each named view maps to a row style (which arches are shown) and a column style (which
        // half is shown). Pedo30 shows everything.
        switch (m_PerioView) 
        {
          case EPerioViewFlavor.Adult21:
            m_HorizontalStyle = ControlHorizontalStyle.Both;
            m_VerticalStyle = ControlVerticalStyle.Left;
            break;
          case EPerioViewFlavor.Adult20:
            m_HorizontalStyle = ControlHorizontalStyle.Both;
            m_VerticalStyle = ControlVerticalStyle.Right;
            break;
          case EPerioViewFlavor.Adult10:
            m_HorizontalStyle = ControlHorizontalStyle.Upper;
            m_VerticalStyle = ControlVerticalStyle.Both;
            break;
          case EPerioViewFlavor.Adult11:
            m_VerticalStyle = ControlVerticalStyle.Both;
            m_HorizontalStyle = ControlHorizontalStyle.Lower;
            break;
          case EPerioViewFlavor.Adult1:
            m_HorizontalStyle = ControlHorizontalStyle.Upper;
            m_VerticalStyle = ControlVerticalStyle.Right;
            break;
          case EPerioViewFlavor.Adult2:
            m_HorizontalStyle = ControlHorizontalStyle.Upper;
            m_VerticalStyle = ControlVerticalStyle.Left;
            break;
          case EPerioViewFlavor.Adult3:
            m_HorizontalStyle = ControlHorizontalStyle.Lower;
            m_VerticalStyle = ControlVerticalStyle.Left;
            break;
          case EPerioViewFlavor.Adult4:
            m_HorizontalStyle = ControlHorizontalStyle.Lower;
            m_VerticalStyle = ControlVerticalStyle.Right;
            break;
          case EPerioViewFlavor.Pedo30:
            m_HorizontalStyle = ControlHorizontalStyle.Both;
            m_VerticalStyle = ControlVerticalStyle.Both;
            break;
          default:
            // Any other view value counts as a single-tooth view, and subtracting 41 gives the
            // zero-based tooth index. So 41 shows index 0 in the upper row and 57 shows index 16
            // in the lower row; the value must lie in 41 to 72 to index the tooth array.
            viewedTooth = ((int)m_PerioView) - 41;
            if (viewedTooth < 16)
              m_HorizontalStyle = ControlHorizontalStyle.Upper;
            else
              m_HorizontalStyle = ControlHorizontalStyle.Lower;
            m_VerticalStyle = ControlVerticalStyle.SingleTooth;
            break;
        }

        // Visibility is set before the layout because ResizeTeethWindows places only visible
        // teeth.
        SetTeethVisibleForSelectedView(viewedTooth);

        ResizeTeethWindows();
      }
    }

    /// <summary>
    /// Teeth Position is the tooth number set that is considered as the perio
    /// standard.  This value is 1 based and not the zero based value of the
    /// TeethControl
    /// </summary>
    public short[] SelectedToothPositions
    {
      // Builds one-based positions in array order. Selected entries with ToothWindowID 0 and 15
      // give {1, 16}, and with no selection the result is an empty array.
      get 
      {
        ArrayList alPositions = new ArrayList();
        foreach (PerioTooth2D tooth in m_ToothCollection)
        {
          if (tooth.Selected)
            alPositions.Add((short)(tooth.ToothWindowID + 1));
        }
        return (short[])alPositions.ToArray(typeof(short));
      }
      set 
      {
        // Records whether any tooth actually changed, so that OnSelectionChanged fires only for
        // real changes.
        bool bChanged = false;

        //clear all of the current teeth if they are selected
        if (value == null || value.Length == 0)
        {
          foreach (PerioTooth2D tooth in m_ToothCollection)
          {
            Tooth2D t2DTmp = (Tooth2D) tooth;
            if (t2DTmp.Selected)
            {
              t2DTmp.Selected = false;
              bChanged = true;
            }
          }
        }
        else
        {
          //Get the valid teeth numbers
          bool[] bToothSelected = new bool[32];
          // Positions outside 1 to 32 are ignored and duplicates collapse, so {3, 40, 3} marks
          // only index 2.
          foreach (short tooth in value)
          {
            if (tooth > 0 && tooth < 33)
              bToothSelected[tooth - 1] = true;
          }

          // Every tooth missing from the list is deselected, so the value replaces the current
          // selection instead of adding to it.
          for (int i = 0 ; i < 32 ; i++)
          {
            if (m_ToothCollection[i].Selected != bToothSelected[i])
            {
              bChanged = true;
              m_ToothCollection[i].Selected = bToothSelected[i];
            }
          }
        }

        if (bChanged)
          OnSelectionChanged();
      }

    }

    public bool DataView 
    {
      get { return m_DataView; }
      set 
      {
        if (m_DataView != value) 
        {
          // The toggle is followed by a new layout, because both the border width and the fitted
          // rectangle depend on data view.
          m_DataView = !m_DataView;
          ResizeTeethWindows();
        }
      }
    }

    public Image BloodBitmap
    {
      get{return SharedResources.Bleeding(); }
    }
    
    public Image SuppurationBitmap
    {
      get{return SharedResources.Suppuration();}
    }
    #endregion
    
    #region Teeth and Teeth View Manipulation
    /// <summary>
    /// Moves the change subscription from the old provider to the new one, stores the new provider,
    /// then applies its tooth style. A null provider only detaches the old one.
    /// </summary>
    public void InjectVisualPreferencesProvider(IVisualPreferencesProvider prefProvider) 
    {
      //First, if we already have a VisualPreferences provider,
      //disconnect from it
      if (m_prefProvider != null)
         m_prefProvider.VisualPreferenceChanged -= new VisualPreferenceChangedEventHandler(this.VisualPreferencesProvider_VisualPreferenceChanged);
      
      //Now inject the new VisualPreferences provider, if it is not null
      if (prefProvider != null) 
         prefProvider.VisualPreferenceChanged += new VisualPreferenceChangedEventHandler(this.VisualPreferencesProvider_VisualPreferenceChanged);
      
      //Reassign a new Teeth control to the new VisualPreferences provider
      m_prefProvider = prefProvider;
      
      // The image set is updated only when preferences are available.
      if (VP != null)
        SetTeethImageSet(VP.ToothStyle);

      // Also listens for global AllPreferences changes; this subscription is added on each call,
      // whichever provider is passed.
      AllPreferences.OnVisualPreferenceChanged += new SomethingChanged(ChangeVisualPreferences);


    }

    /// <summary>
    /// Stores the image sets and copies the current data-view flag into each one. SetTeethImageSet
    /// later picks from ToothImageSetCollection by tooth-set index.
    /// </summary>
    public void InjectImages(PerioToothImages images)
    {
      m_Images = images;
      //This could be moved elsewhere, but it can't occur before now
      //This methods get called once only during initialization.
      foreach( RallatoToothBmpSet bmpFile in m_Images.ToothImageSetCollection )
      {
        bmpFile.DataView = m_DataView;
      }
    }
    
    /// <summary>
    /// Reacts to global preference changes by reloading the tooth image set when preferences exist,
    /// then repainting this control only.
    /// </summary>
    public void ChangeVisualPreferences()
    {
      if (VP != null)
        SetTeethImageSet(VP.ToothStyle);
      this.Invalidate();
    }

    /// <summary>
    /// Copies the extracted and unerupted flags for positions 1 to 32 from states, which must not
    /// be null, then adds the paint-code treatments. Position p updates slot p - 1.
    /// </summary>
    public void UpdateTeethProperties(IPerioMouthFilter states)
    {
      for (short toothPos = 1; toothPos <= 32; toothPos++)
      {
        m_ToothCollection[toothPos - 1].ToothRemoved = states.ToothIsExtracted(toothPos);
        m_ToothCollection[toothPos - 1].Unerupted = states.ToothIsUnerupted(toothPos);
        SetTreatments(toothPos, states);
      }
    }

    /// <summary>
    /// Appends treatments from the mouth filter's paint codes without clearing the tooth's existing
    /// ones. It reads m_ChartMouthFilter rather than states and does nothing when that is null.
    /// </summary>
    private void SetTreatments(short toothPos, IPerioMouthFilter states)
    {
      if (null == m_ChartMouthFilter)
        return;

      PerioTooth2D tooth2d = m_ToothCollection[toothPos - 1];
      // Assumes AllTeeth holds one entry per position, in position order.
      DisplayTooth mouthTooth = m_ChartMouthFilter.AllTeeth[toothPos - 1] as DisplayTooth;

      foreach (PaintInformation paintCode in mouthTooth.PaintCodes)
      {
        ToothTreatmentType toothTreatment;

        // The chart status picks the drawing-tools slot. Several planned statuses share TP, and
        // any status not listed falls back to Complete.
        switch (paintCode.ChartStatus)
        {
          case EChartStatus.Existing:
            toothTreatment = ToothTreatmentType.Existing;
            break;
          case EChartStatus.ExistingByOthers:
            toothTreatment = ToothTreatmentType.ExistO;
            break;
          case EChartStatus.PreAuthorize:
          case EChartStatus.Tentative:
          case EChartStatus.Completed:
          case EChartStatus.Estimated:
            toothTreatment = ToothTreatmentType.TP;
            break;
          case EChartStatus.Predetermined:
            toothTreatment = ToothTreatmentType.Condition;
            break;
          default:
            toothTreatment = ToothTreatmentType.Complete;
            break;
        }

        short dbPaintType = MapPaintTypeToDBPaintType(paintCode.PaintType);
        short toothImageId = (short)tooth2d.GetToothImageId();
        // The flags are zero here, so the record carries only the image id and the database paint
        // type.
        Paint2dRecord paintItem = new Paint2dRecord(toothImageId, dbPaintType, 0);

        // Extracted paint codes add no treatment in this method.
        if (EPaintType.Extracted != paintCode.PaintType)
        {
          m_ToothCollection[toothPos - 1].AddToothTreatment(new ToothTreatment(GetTreatmentFillType(paintCode.PaintType),
            GetTreatmentPenType(paintCode.PaintType),
            m_DrawingTools[(int)toothTreatment],
            paintItem,
            paintCode.PaintType));
        }
      }
    }
    
    /// <summary>
    /// If the requested set equals the current one, the matching image set is re-selected from the
    /// collection and the teeth are laid out again. For a different set the subclass Init is rerun
    /// with the current data-view flag before the layout.
    /// </summary>
    public void SetTeethImageSet(EToothSets eToothSet)
    {
      if (m_CurrentToothSet == eToothSet)
      {
        m_CurrentToothSet = eToothSet;
        if (m_Images != null)
          m_Images.TeethSet = (IRallatoToothImageSet)m_Images.ToothImageSetCollection[(int)eToothSet];
        ResizeTeethWindows();
      }
      else
      {
        Init(m_DataView);
        ResizeTeethWindows();
      }
    }

    /// <summary>
    /// Any resize recomputes the fitted rectangle, the matrix and every tooth cell.
    /// </summary>
    protected void Teeth2DControl_Resize(object sender, EventArgs e)
    {
      ResizeTeethWindows();
    }

    /// <summary>
    /// Subclasses draw the probe value for one site at (x, y). DrawLingualLine calls this for the
    /// BL, L and DL sites with the same offset and brushes.
    /// </summary>
    protected abstract void DrawPocketDepth(Graphics WindowGraphics, int toothNumber,
			SiteLocationDentistPOV site, float x, float y, float xOffset, bool negative, SolidBrush pocketDepthSB,
      SolidBrush redLimitSB);

    /// <summary>
    /// Lays out tooth cells inside the fitted chart rectangle. For example, a 1600 by 400 rectangle
    /// with both arches and all columns gives 2 rows and 16 columns of 100 by 200 cells, with the
    /// upper row at Top and the lower row at Top + 200.
    /// </summary>
    protected void ResizeTeethWindows()
    {
      //Find the best size for our control
      m_TeethRect = CalculateTotalTeethWindowRect();
      int iNumOfRows;
      if (m_HorizontalStyle == ControlHorizontalStyle.Both)
        iNumOfRows = 2; else iNumOfRows = 1;

      int iNumOfColumns;
      if (m_VerticalStyle == ControlVerticalStyle.Both)
        iNumOfColumns = 16;
      else if (m_VerticalStyle == ControlVerticalStyle.SingleTooth)
        iNumOfColumns = 1;
      else
        iNumOfColumns = 8;


      int startX = (int)m_TeethRect.Left;
      int startY = (int)m_TeethRect.Top;
      // Integer division truncates, so any leftover pixels stay unused at the right and bottom of
      // the rectangle.
      int toothWidth = (int)m_TeethRect.Width / iNumOfColumns;
      int toothHeight = (int)m_TeethRect.Height / iNumOfRows;

      // Upper teeth are placed left to right by index 0 to 15. Only visible teeth take a cell, so
      // in a half view the eight visible teeth pack in from the left.
      if (m_HorizontalStyle != ControlHorizontalStyle.Lower) 
      {
        for (int i = 0; i < 16; i++) 
        {
          if (m_ToothCollection[i].Visible) 
          {
            m_ToothCollection[i].Left = startX;
            m_ToothCollection[i].Top = startY;
            m_ToothCollection[i].Width = toothWidth;
            m_ToothCollection[i].Height = toothHeight;
            startX += toothWidth;
          }
        }
      }

      if (m_HorizontalStyle != ControlHorizontalStyle.Upper) 
      {
        startX = (int)m_TeethRect.Left;
        if (m_HorizontalStyle == ControlHorizontalStyle.Both)
          startY += toothHeight;
        
        // The lower arch is walked from index 31 down to 16, so with all columns shown index 31
        // sits under index 0 and index 16 sits under index 15.
        for (int i = 31; i > 15; i--) 
        {
          if (m_ToothCollection[i].Visible) 
          {
            m_ToothCollection[i].Left = startX;
            m_ToothCollection[i].Top = startY;
            m_ToothCollection[i].Width = toothWidth;
            m_ToothCollection[i].Height = toothHeight;
            startX += toothWidth;
          }
        }
      }

      //Set the size of the teeth control under the tooth
      m_ToothWindowSize.Width = toothWidth;
      m_ToothWindowSize.Height = toothHeight;
      // Invalidate(false) repaints only this control and not its children.
      this.Invalidate(false);
    }
    
    /// <summary>
    /// Fits a chart of fixed aspect ratio (height divided by width) into the available area and
    /// rebuilds m_Matrix. If the area is taller than needed, the width fills and the chart is
    /// centred vertically; otherwise the height fills and the chart is centred horizontally across
    /// the whole width.
    /// </summary>
    protected RectangleF CalculateTotalTeethWindowRect()
    {
      if (m_DataView)
      {
        if (m_VirtualDraw)
          BorderSpaceX = m_VirtualClientSize.Width / m_pdbf.DataViewFactor;
        else
          BorderSpaceX = this.ClientSize.Width / m_pdbf.DataViewFactor;
      }
      else
        BorderSpaceX = 0;

      int width; 
      if (m_VirtualDraw)
        width = m_VirtualClientSize.Width - BorderSpaceX * 2;
      else
        width = this.ClientSize.Width - BorderSpaceX * 2;

      //This is the magic number to help make the proper window size
      //calculation
      float height = 4608.0f;
      float aspectRatio; 
      switch (m_PerioView) 
      {
        //If the view is 1/2, then we need to halve the width
        case EPerioViewFlavor.Adult20:
        case EPerioViewFlavor.Adult21:
          aspectRatio = 1.3f;
          // Halving the model height doubles the scale for the same rectangle width, so these
          // views draw each tooth larger.
          height /= 2.0f;
          break;
        
        // If the view is Upper/Lower single arch,
        // then flatten the aspect ratio
        case EPerioViewFlavor.Adult10:
        case EPerioViewFlavor.Adult11:
          aspectRatio = 0.325f;
          break;
        
        //If the view is quadrant, we may need to halve it
        case EPerioViewFlavor.Adult1:
        case EPerioViewFlavor.Adult2:
        case EPerioViewFlavor.Adult3:
        case EPerioViewFlavor.Adult4:
          aspectRatio = 0.65f;
          height /= 2.0f;
          break;
        
        case EPerioViewFlavor.Pedo30:
          aspectRatio = 0.65f;
          break;

        //By default, we need 2 rows and 16 columns, so they
        //are side by side
        default:
          // Views without a case of their own, single-tooth views among them, use a tall and
          // narrow ratio of 5.2.
          aspectRatio = 5.2f;
          break; 
      }

      RectangleF rect = new RectangleF();
      if (m_VirtualDraw) 
      {
        if (m_VirtualClientSize.Height / aspectRatio > width) 
        {
          rect.Width = width;
          rect.Height = width * aspectRatio;
          rect.Y = (m_VirtualClientSize.Height - rect.Height) / 2.0f;
          rect.X = BorderSpaceX;
        }
        else
        {
          rect.Width = m_VirtualClientSize.Height / aspectRatio;
          rect.Height = m_VirtualClientSize.Height;
          rect.X = (m_VirtualClientSize.Width - rect.Width) / 2.0f;
          rect.Y = 0;
        }
      }
      else 
      {
        // Example for Adult10 with a 1000 by 400 client and no border: 400 / 0.325 = 1230.8 is
        // more than 1000, so the width fills, giving 1000 by 325 at Y = 37.5.
        if (this.ClientSize.Height / aspectRatio > width) 
        {
          rect.Width = width;
          rect.Height = width * aspectRatio;
          rect.Y = (this.ClientSize.Height - rect.Height) / 2.0f;
          rect.X = BorderSpaceX;
        }
        else
        {
          rect.Width = this.ClientSize.Height / aspectRatio;
          rect.Height = this.ClientSize.Height;
          rect.X = (this.ClientSize.Width - rect.Width) / 2.0f;
          rect.Y = 0;
        }
      }
      
      // The scale is uniform in x and y, rect.Width / 4608 per model unit (or / 2304 for halved
      // views). Append order makes the translation below take effect after the scaling.
      m_Matrix.Reset();
      m_Matrix.Scale(rect.Width / height, rect.Width / height, MatrixOrder.Append);
    
      // Get the correct location for the top of the image
      float left, top;
      // The horizontal origin is the centre of the rectangle when both halves show. The Right
      // style anchors it at the left edge, the Left style at the right edge, and a single tooth at
      // the left edge.
      if (m_VerticalStyle == ControlVerticalStyle.Both) 
        left = rect.Width / 2.0f + rect.Left;
      else if (m_VerticalStyle == ControlVerticalStyle.Right) 
        left = rect.Left;
      else if (m_VerticalStyle == ControlVerticalStyle.Left) 
        left = rect.Left + rect.Width;
      else // SingleTooth
        left = rect.Left;
      
      // The vertical origin is the middle when both arches show, the top for lower-only and the
      // bottom for upper-only; any other style uses y = 0.
      if (m_HorizontalStyle == ControlHorizontalStyle.Both) 
        top = (rect.Height / 2.0f) + rect.Top;
      else if (m_HorizontalStyle == ControlHorizontalStyle.Lower) 
        top = rect.Top;
      else if (m_HorizontalStyle == ControlHorizontalStyle.Upper) 
        top = rect.Top + rect.Height;
      else
        top = 0;
      
      m_Matrix.Translate(left, top, MatrixOrder.Append);
      
      return rect;
    }

    /// <summary>
    /// -1 means a multi-tooth view, where each tooth's side, arch or quadrant decides whether it is
    /// visible (Pedo30 shows all). Any other value is a zero-based index, and only that tooth stays
    /// visible.
    /// </summary>
    protected void SetTeethVisibleForSelectedView(int ViewedTooth) 
    {
      //If any tooth is being displayed, then the entire teeth collection
      //changes.  If all teeth are displayed, then simply make the display
      //the upper and lower teeth
      if (ViewedTooth == -1) 
      {
        foreach (PerioTooth2D tooth in m_ToothCollection) 
        {
          Tooth2D thisTooth = (Tooth2D)tooth;

          if (m_PerioView == EPerioViewFlavor.Pedo30 ||
            (m_PerioView == EPerioViewFlavor.Adult21 && thisTooth.Side == ToothPositionSide.Left) ||
            (m_PerioView == EPerioViewFlavor.Adult20 && thisTooth.Side == ToothPositionSide.Right) ||
            (m_PerioView == EPerioViewFlavor.Adult10 && thisTooth.Arch == ToothPositionArch.Upper) ||
            (m_PerioView == EPerioViewFlavor.Adult11 && thisTooth.Arch == ToothPositionArch.Lower) ||
            (m_PerioView == EPerioViewFlavor.Adult1 &&  thisTooth.Quad == ToothPositionQuad.UR) ||
            (m_PerioView == EPerioViewFlavor.Adult2 && thisTooth.Quad == ToothPositionQuad.UL) ||
            (m_PerioView == EPerioViewFlavor.Adult3 && thisTooth.Quad == ToothPositionQuad.LL) ||
            (m_PerioView == EPerioViewFlavor.Adult4 && thisTooth.Quad == ToothPositionQuad.LR))
            thisTooth.Visible = true;
          else
            thisTooth.Visible = false;
         }
      }
      else 
      {
        foreach (PerioTooth2D tooth in m_ToothCollection) 
        {
          Tooth2D thisTooth = (Tooth2D)tooth;
          thisTooth.Visible = false;
        }
        m_ToothCollection[ViewedTooth].Visible = true;
      }
      this.Invalidate();
    }

    /// <summary>
    /// Reached through OnViewDataChanged after m_PerioView is set but before the styles, visibility
    /// and layout are updated.
    /// </summary>
    protected abstract void ViewDataChanged();

    /// <summary>
    /// Called by the SelectedToothPositions setter only when at least one tooth's selection
    /// changed.
    /// </summary>
    internal abstract void OnSelectionChanged();
    #endregion

    #region Drawing 
    /// <summary>
    /// Draws the lingual gum line across one tooth as three segments through the left, centre and
    /// right lingual sites, each moved by its site value times m_TransGingivalLineSize, and can
    /// also draw the probe depth at each site. Successive calls chain through lastPoint and
    /// haveLastPoint so the line runs on from the previous tooth. VP must be available, since it is
    /// dereferenced without a check.
    /// </summary>
    protected void DrawLingualLine(bool atStart, bool atEnd, ref PointF lastPoint, ref PerioTooth2D tooth, float xTrans, ref PerioToothOffset pto,
      ref PointF[] pnt, ref Pen linePen, int left, int center, int right, Graphics WindowGraphics, bool negative, bool drawProbeDepth, 
      int toothNumber, int mjLeft, int mjCenter, int mjRight, bool inputCheck, ref bool haveLastPoint, SolidBrush pocketDepthSB, SolidBrush redLimitSB)
    {
      // Label offset passed to DrawPocketDepth: 10 units scaled by xTrans.
      float xOffset = 10*xTrans;

      //If the client has in their preferences to view the gum
      // line on the opposite side no matter what, do the following:
      if (this.VP.TeethPointSameDirection)
        negative = !negative;
      
      #region new logic:  reorder the draws so that mesiolingual is furthest in
      // A site marked not applicable has both its value and its mj value set to zero before any
      // point is computed.
      if (left == Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
      {
        mjLeft = 0;
        left = 0;
      }
      if (center == Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
      {
        center = 0;
        mjCenter = 0;
      }
      if (right == Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
      {
        right = 0;
        mjRight = 0;
      }
      // Negative mirrors every offset so the line bends the other way; for example, left 3 becomes
      // -3.
      if (negative) 
      {
        if (left != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
        {
          left = -left;
          mjLeft = -mjLeft;
        }
        if (center != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
        {
          center = -center;
          mjCenter = -mjCenter;
        }
        if (right != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
        {
          right = -right;
          mjRight = -mjRight;
        }
      }
      // The line continues from the previous tooth's last point when one exists; otherwise it
      // starts at this tooth's left edge, level with the left site.
      if (!atStart && haveLastPoint != false)
      {
        pnt[0].X = lastPoint.X;
        pnt[0].Y = lastPoint.Y;
      }
      else
      {
        pnt[0].X = tooth.Left;
        if (this.VP.TeethPointSameDirection)
          pnt[0].Y = tooth.Top + xTrans * pto.LingualLeftYReversed + left * m_TransGingivalLineSize;
        else
          pnt[0].Y = tooth.Top + xTrans * pto.GetYValue(SiteLocationDentistPOV.BL, VP.TeethPointSameDirection) + left * m_TransGingivalLineSize;
      }
      // With TeethPointSameDirection set, the Reversed Y offsets are used for every site.
      pnt[1].X = tooth.Left + xTrans * pto.LingualLeftX;
      if (this.VP.TeethPointSameDirection)
        pnt[1].Y = tooth.Top + xTrans * pto.LingualLeftYReversed + left * m_TransGingivalLineSize;   
      else
        pnt[1].Y = tooth.Top + xTrans * pto.LingualLeftY + left * m_TransGingivalLineSize;   
      // When inputCheck is false every segment is drawn. When it is true, a segment is drawn only
      // if the site values it tests differ from TOOTH_POSITION_NOT_APPLICABLE.
      if (inputCheck && left != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE || !inputCheck)
        WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
      if (drawProbeDepth)
      {
        // For a site without a value, the depth is drawn at the height computed from the mj value
        // instead.
        if (left != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.BL, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        else
        {
          pnt[1].Y = tooth.Top + xTrans * pto.LingualLeftY + mjLeft * m_TransGingivalLineSize;
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.BL, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        }
      }
      // Each segment starts where the previous one ended.
      pnt[0].X = pnt[1].X;
      pnt[0].Y = pnt[1].Y;
      pnt[1].X = tooth.Left + xTrans * pto.LingualCenterX;
      if (this.VP.TeethPointSameDirection)
        pnt[1].Y = tooth.Top + xTrans * pto.LingualCenterYReversed + center * m_TransGingivalLineSize;      
      else
        pnt[1].Y = tooth.Top + xTrans * pto.LingualCenterY + center * m_TransGingivalLineSize;      
      if (inputCheck && left != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE && center != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE || !inputCheck)
        WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
      if (drawProbeDepth)
      {
        if (center != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.L, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        else
        {
          if (this.VP.TeethPointSameDirection)
            pnt[1].Y = tooth.Top + xTrans * pto.LingualCenterYReversed + mjCenter * m_TransGingivalLineSize;      
          else
            pnt[1].Y = tooth.Top + xTrans * pto.LingualCenterY + mjCenter * m_TransGingivalLineSize;      
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.L, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        }
      }
      pnt[0].X = pnt[1].X;
      pnt[0].Y = pnt[1].Y;
      pnt[1].X = tooth.Left + xTrans * pto.LingualRightX;
      if (this.VP.TeethPointSameDirection)
        pnt[1].Y = tooth.Top + xTrans * pto.LingualRightYReversed + right * m_TransGingivalLineSize;      
      else
        pnt[1].Y = tooth.Top + xTrans * pto.LingualRightY + right * m_TransGingivalLineSize;      
      // The chain point moves to the right site whenever the last segment is drawn or the right
      // value is applicable. Otherwise haveLastPoint is cleared and the next tooth starts at its
      // own left edge.
      if (inputCheck && center != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE && right != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE || !inputCheck)
      {
        lastPoint.X = pnt[1].X;
        lastPoint.Y = pnt[1].Y;
        haveLastPoint = true;
        WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
      }
      else if (right != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
      {
        lastPoint.X = pnt[1].X;
        lastPoint.Y = pnt[1].Y;
        haveLastPoint = true;
      }
      else
      {
        haveLastPoint = false;
      }
      if (drawProbeDepth)
      {
        if (right != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE)
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DL, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        else
        {
          pnt[1].Y = tooth.Top + xTrans * pto.LingualRightY + mjRight * m_TransGingivalLineSize;      
          DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DL, pnt[1].X, pnt[1].Y, xOffset, negative, pocketDepthSB, redLimitSB);
        }
      }
      if (inputCheck && right != Tooth2D.TOOTH_POSITION_NOT_APPLICABLE || !inputCheck)
      {
        // Only a call with atEnd draws a flat tail to the tooth's right edge, at the height of the
        // right site.
        if (atEnd)
        {
          pnt[0].X = pnt[1].X;
          pnt[0].Y = pnt[1].Y;
          pnt[1].X = tooth.Left + tooth.Width;
          WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
        }
      }
#endregion
    }
    #endregion
    #region Utility
    /// <summary>
    /// Only the upper end is clamped, so values below 0 pass through unchanged.
    /// </summary>
    protected int CapTo255(int colorByte)
		{
			if (colorByte > 255) colorByte = 255;
			return colorByte;
		}

    /// <summary>
    /// Levels 1 to 4 map to their bitmaps, and any other level, including 0, returns null.
    /// </summary>
    public Image GetBitmapForFurcation(int furcationLevel)
    {
      switch (furcationLevel) 
      {
        case 1:
          return SharedResources.F1();
        case 2:
          return SharedResources.F2();
        case 3:
          return SharedResources.F3();
        case 4:
          return SharedResources.F4();
        default:
          return null;
      }
    }

    /// <summary>
    /// Same scheme as the furcation lookup: levels 1 to 4 give a bitmap and anything else gives
    /// null.
    /// </summary>
    public Image GetBitmapForMobility(int mobilityLevel)
    {
      switch (mobilityLevel) 
      {
        case 1:
          return SharedResources.Mobility1();
        case 2:
          return SharedResources.Mobility2();
        case 3:
          return SharedResources.Mobility3();
        case 4:
          return SharedResources.Mobility4();
        default:
          return null;
      }
    }
    
    /// <summary>
    /// Picks the status image and its scale factor from the two findings and the two display
    /// toggles, and returns null and 0 when nothing is to be shown. Example: both findings present
    /// with suppuration hidden gives the bleeding image and m_bsf.Bleed.
    /// </summary>
    protected  float GetBitmapForBleedingSuppuration(bool hasBleeding, bool hasSuppuration, out Image image)
    {
      if (!hasBleeding)
      {
        if (m_ShowSuppuration)
          if (hasSuppuration)
          {
            image = SharedResources.Suppuration();
            return m_bsf.Suppuration; 
          }
        image = null;
        return 0;
      }
        
      if (!hasSuppuration)
      {
        if (m_ShowBleeding)
        {
          image = SharedResources.Bleeding();
          return m_bsf.Bleed; 
        }
        image = null;
        return 0;
      }

      if (m_ShowBleeding && m_ShowSuppuration)
      {
        image = SharedResources.Bleed_Sup();
        return m_bsf.Bleed_Suppuration; 
      }
      else if (m_ShowBleeding)
      {
        image = SharedResources.Bleeding();
        return m_bsf.Bleed; 
      }
      else if (m_ShowSuppuration)
      {
        image = SharedResources.Suppuration();
        return m_bsf.Suppuration; 
      }
      else
      {
        image = null;
        return 0;
      }
    }
    #endregion

    #region Treatment Fill and Pen Types
    /// <summary>
    /// The checks run in order and the first match wins; a type that matches none of them is drawn
    /// solid.
    /// </summary>
    protected TreatmentFillType GetTreatmentFillType(EPaintType paintType)
    {
      if (IsPaintTypeOutlinedType(paintType))
        return TreatmentFillType.Outlined;
      if (IsPaintTypeHatchedType(paintType))
        return TreatmentFillType.Hatched;
      if (IsPaintTypeDottedType(paintType))
        return TreatmentFillType.Dotted;
      if (IsPaintTypeHollowType(paintType))
        return TreatmentFillType.None;
      if (IsPaintTypeTranslucentType(paintType))
        return TreatmentFillType.SolidTranslucent;

      return TreatmentFillType.Solid;
    }

    /// <summary>
    /// Arch gets the thin pen here and is hatched in GetTreatmentFillType, while SmallArch is thin
    /// and dotted.
    /// </summary>
    protected TreatmentPenType GetTreatmentPenType(EPaintType paintType)
    {
      switch (paintType)
      {
        case EPaintType.Filling:
        case EPaintType.SuperConstruction:
        case EPaintType.Arch:
        case EPaintType.SmallArch:
          return TreatmentPenType.Thin;
        default:
          return TreatmentPenType.Thick;
      }
    }

    protected bool IsPaintTypeOutlinedType(EPaintType paintType)
    {
      switch (paintType)
      {
        case EPaintType.Gold:
        case EPaintType.GoldVeneer:
        case EPaintType.GoldPontic:
        case EPaintType.GoldRetainer:
        case EPaintType.GoldInlay:
          return true;
        default:
          return false;
      }
    }

    protected bool IsPaintTypeHatchedType(EPaintType paintType)
    {
      switch (paintType)
      {
        case EPaintType.PFMPontic:
        case EPaintType.PFMRetainer:
        case EPaintType.PFMVeneer:
        case EPaintType.PFM:
        case EPaintType.PFMInlay:
        case EPaintType.Arch:
          return true;
        default:
          return false;
      }
    }

    protected bool IsPaintTypeDottedType(EPaintType paintType)
    {
      if ( EPaintType.SmallArch == paintType )
        return true;

      return false;
    }

    protected bool IsPaintTypeHollowType(EPaintType paintType)
    {
      if ( EPaintType.Implant == paintType ||
        EPaintType.Post == paintType )
        return true;

      return false;
    }

    protected bool IsPaintTypeTranslucentType(EPaintType paintType)
    {
      if ( EPaintType.Sealant == paintType )
        return true;

      return false;
    }
    #endregion

    #region Mouth Paint Stuff

    /// <summary>
    /// Mouth data source. It is set through Mouth so that the change subscription follows it.
    /// </summary>
    protected IChartMouthFilter m_ChartMouthFilter;

    /// <summary>
    /// Rebuilds the treatments of each listed tooth from the mouth filter, in list order. Each
    /// tooth is cleared, its hidden and unerupted flags are copied, and every paint code is turned
    /// into treatments through MapPaintTypeToDBPaintType, with connector lines added for bridge
    /// pontics and retainers.
    /// </summary>
    protected void PaintMouth()
		{
      // Becomes true after an opening retainer. It is reset when the next listed tooth is on the
      // other arch, when a tooth has no paint codes, or when a tooth is neither a pontic nor a
      // retainer crown.
      bool paintRetainer = false;
			{
				if ( null == m_ChartMouthFilter )
					return;

				// The loop runs to the filter's count rather than 32; each entry's ToothPosition
				// must lie in 1 to 32.
				for ( int i = 0 ; i < m_ChartMouthFilter.AllTeeth.Count ; i ++ )
				{
					DisplayTooth nextTeeth = null;
					DisplayTooth prevTeeth = null;
					DisplayTooth mouthTooth = m_ChartMouthFilter.AllTeeth[ i ] as DisplayTooth;

					// ToothPosition is one-based, and the list order, not the position, decides
					// which teeth are previous and next.
					PerioTooth2D tooth2d = m_ToothCollection[mouthTooth.ToothPosition-1];
					// If the next listed tooth is on the other arch, any open bridge is closed
					// before this tooth is handled, so the last tooth of an arch always sees
					// paintRetainer as false.
					if ( i+1 < m_ChartMouthFilter.AllTeeth.Count )
					{
						nextTeeth = m_ChartMouthFilter.AllTeeth[ i+1 ] as DisplayTooth;
						if ( !TeethOnSameArch( mouthTooth.ToothPosition, nextTeeth.ToothPosition ) )
							paintRetainer = false;
					}
					if ( 0 < i )
						prevTeeth = m_ChartMouthFilter.AllTeeth[ i-1 ] as DisplayTooth;

					// Clearing first makes repeated calls from change events replace the
					// treatments instead of stacking them.
					tooth2d.ClearToothTreatments();
					tooth2d.ToothRemoved = mouthTooth.Hidden;
					tooth2d.Unerupted = mouthTooth.Unerupted;

					if ( 0 == mouthTooth.PaintCodes.Length )
						paintRetainer = false;
					else
					{
						if ( !mouthTooth.Pontic && !mouthTooth.RetainerCrown )
							paintRetainer = false;

						foreach ( PaintInformation paintCode in mouthTooth.PaintCodes )
						{
							Paint2DSurfMaskFlags paintFlags = (Paint2DSurfMaskFlags) 0;
							ToothTreatmentType toothTreatment;

							// Same status-to-tools mapping as SetTreatments.
							switch (paintCode.ChartStatus) 
							{
							case EChartStatus.Existing:
								toothTreatment = ToothTreatmentType.Existing;
								break;
							case EChartStatus.ExistingByOthers:
								toothTreatment = ToothTreatmentType.ExistO;
								break;
							case EChartStatus.PreAuthorize :
							case EChartStatus.Tentative:
							case EChartStatus.Completed:
							case EChartStatus.Estimated:
								toothTreatment = ToothTreatmentType.TP;
								break;
							case EChartStatus.Predetermined:
								toothTreatment = ToothTreatmentType.Condition;
								break;
							default:
								toothTreatment = ToothTreatmentType.Complete;
								break;
							}

							short dbPaintType = MapPaintTypeToDBPaintType( paintCode.PaintType );
							// Code 1 is the group of SuperConstruction, Arch and SmallArch from
							// MapPaintTypeToDBPaintType.
							if ( 1 == dbPaintType)
							{
								short toothImageId = (short)tooth2d.GetToothImageId();
								TreatmentFillType fillType = GetTreatmentFillType(paintCode.PaintType);
								TreatmentPenType penType = GetTreatmentPenType(paintCode.PaintType);
								TreatmentDrawingTools drawingTools = m_DrawingTools[(int)toothTreatment];

								if (paintFlags != 0)
								{
									Paint2dRecord paint2DRecord = new Paint2dRecord( toothImageId, dbPaintType, (short)paintFlags );

									if (paint2DRecord.PaintId != 0 ) 
									{
										tooth2d.AddToothTreatment( new ToothTreatment( fillType, penType, drawingTools, paint2DRecord, EPaintType.Normal) );
									}
										//This check should not be needed ... in theory all of the CROWN types are registered.
									else if ( ( (int)paintFlags & (int)Paint2DSurfMaskFlags.CROWN) > 0 )
									{
										paintFlags &= ~Paint2DSurfMaskFlags.CROWN;
										paint2DRecord = new Paint2dRecord( toothImageId, dbPaintType, (short)paintFlags );

										if (paint2DRecord.PaintId != 0 ) 
										{
											tooth2d.AddToothTreatment( new ToothTreatment( fillType, penType, drawingTools, paint2DRecord, EPaintType.Normal) );
										}
									}
								}
							}
							else if ( 0 == dbPaintType )
							{
								// Of the code-0 types, only Extracted adds a treatment; Sealant
								// and Unerupted add none.
								if ( EPaintType.Extracted == paintCode.PaintType )
									tooth2d.AddToothTreatment( new UneruptedTreatment( m_DrawingTools[(int)toothTreatment] ) );
							}
							else if ( 36 == dbPaintType )
							{}
							else
							{
								// Without preferences curFeature stays -1, which has every bit
								// set, so both bridge-line bit tests below pass.
								int curFeature = -1;
								const int FEATURE_LINES_NO_PNTS = 4039;
								const int FEATURE_LINES_WITH_PNTS = 28728;
								if ( null != VP )
									curFeature = VP.PaintTypes;

								Paint2dRecord paintItem = new Paint2dRecord( (short)m_ToothCollection[mouthTooth.ToothPosition - 1].GetToothImageId(), dbPaintType, (short)paintFlags );
								// Records with a PaintId of 0 are skipped entirely, bridge lines
								// included.
								if ( paintItem.PaintId != 0 )
								{
									//This bridge works and even has a nifty tooth line on it!!!
									if ( IsPaintTypeBridgePonticType( paintCode.PaintType ) && 0 != ( curFeature & FEATURE_LINES_WITH_PNTS  )  )
									{
										//Get the edges
										BridgeLinesType lineType = BridgeLinesType.None;
										// A pontic draws a line toward each neighbour in the list
										// that is a pontic or retainer crown on the same arch.
										if ( null != prevTeeth )
										{
											if ( prevTeeth.Pontic || prevTeeth.RetainerCrown )
											{
												if ( TeethOnSameArch( mouthTooth.ToothPosition, prevTeeth.ToothPosition ) )
													lineType |= GetLineTypeToPreviousTooth( mouthTooth.ToothPosition );
											}
										}
										if ( null != nextTeeth )
										{
											if ( nextTeeth.Pontic || nextTeeth.RetainerCrown )
											{
												if ( TeethOnSameArch( mouthTooth.ToothPosition, nextTeeth.ToothPosition ) )
													lineType |= GetLineTypeToNextTooth( mouthTooth.ToothPosition );
											}
										}

										tooth2d.AddToothTreatment( new BridgeLinesTreatment( GetTreatmentPenType( paintCode.PaintType),
											m_DrawingTools[(int)toothTreatment],
											lineType ) );
									}
									else if (  IsPaintTypeBridgeRetainerType( paintCode.PaintType ) && 0 != ( curFeature & FEATURE_LINES_NO_PNTS  )  )
									{
										BridgeLinesType lineType = BridgeLinesType.None;
										// The first retainer of a pair opens the bridge and links
										// to a preceding pontic and to a following pontic or
										// retainer. The next retainer closes it, using Both when a
										// pontic follows on the same arch and otherwise only a
										// line toward the previous tooth.
										if ( !paintRetainer )
										{
											paintRetainer = true;
											if ( null != prevTeeth && prevTeeth.Pontic && TeethOnSameArch( mouthTooth.ToothPosition, prevTeeth.ToothPosition ) )
												lineType |= GetLineTypeToPreviousTooth( mouthTooth.ToothPosition );
											if ( null != nextTeeth && (nextTeeth.Pontic || nextTeeth.RetainerCrown) && TeethOnSameArch( mouthTooth.ToothPosition, nextTeeth.ToothPosition ) )
												lineType |= GetLineTypeToNextTooth( mouthTooth.ToothPosition );
										}
										else
										{
											paintRetainer = false;
											if ( null != nextTeeth && nextTeeth.Pontic && TeethOnSameArch( mouthTooth.ToothPosition, nextTeeth.ToothPosition ) )
												lineType = BridgeLinesType.Both; //already added prev time
											else
												lineType |= GetLineTypeToPreviousTooth( mouthTooth.ToothPosition );
										}

										tooth2d.AddToothTreatment( new BridgeLinesTreatment( GetTreatmentPenType( paintCode.PaintType ),
											m_DrawingTools[(int)toothTreatment],
											lineType ) );
									}
									// The tooth's own treatment is added after any bridge lines.
									tooth2d.AddToothTreatment( new ToothTreatment( GetTreatmentFillType(paintCode.PaintType),
										GetTreatmentPenType(paintCode.PaintType),
										m_DrawingTools[(int)toothTreatment],
										paintItem, 
										paintCode.PaintType ) );
								}
							}
						}//foreach paint code
					}//else have paintcodes
				}//for each tooth
			}
		}

		/// <summary>
		/// Every change reported by the mouth filter rebuilds all treatments.
		/// </summary>
		protected void MouthFilter_InfoChangedEvent( object changedObject, POAEventArgs e )
		{
			PaintMouth();
		}

		public IChartMouthFilter Mouth
		{
			get { return m_ChartMouthFilter; }
			// Moves the change subscription to the new filter and repaints at once. Assigning null
			// detaches and leaves the current treatments in place, because PaintMouth then returns
			// early.
			set 
			{
				if ( null != m_ChartMouthFilter )
					m_ChartMouthFilter.InfoChangedEvent -= new InfoChanged( this.MouthFilter_InfoChangedEvent );

				if ( null != value )
					value.InfoChangedEvent += new InfoChanged( this.MouthFilter_InfoChangedEvent );

				m_ChartMouthFilter = value;
				PaintMouth();
			}
		}

    //------------------------------------------------------------------------
    internal bool TeethOnSameArch( short toothPos1, short toothPos2 )
    {
      // Compares the arches of two one-based positions; both must lie in 1 to 32.
      if ( m_ToothCollection[toothPos1-1].Arch == m_ToothCollection[toothPos2-1].Arch )
        return true;

      return false;
    }

    //------------------------------------------------------------------------
    protected short MapPaintTypeToDBPaintType( EPaintType paintType)
		{
			// Until we hook these directly to the DB we have to remap some paint types.
			short dbPaintType;
			// Types without a case pass through as their numeric enum value. PaintMouth gives the
			// results 0, 1 and 36 special handling.
			switch ( paintType )
			{
				case EPaintType.SuperConstruction:
				case EPaintType.Arch:
				case EPaintType.SmallArch:
					dbPaintType = 1;
					break;
				case EPaintType.PFM:
				case EPaintType.Gold:

				case EPaintType.Pontic:
				case EPaintType.PFMPontic:
				case EPaintType.GoldPontic:

				case EPaintType.RetainerCrown:
				case EPaintType.PFMRetainer:
				case EPaintType.GoldRetainer:
					dbPaintType = 7;
					break;
				case EPaintType.PFMVeneer:
				case EPaintType.GoldVeneer:
					dbPaintType = 11;
					break;
				case EPaintType.Inlay:
				case EPaintType.PFMInlay:
				case EPaintType.GoldInlay:
					dbPaintType = 504;
					break;
				case EPaintType.Sealant:
				case EPaintType.Extracted:
				case EPaintType.Unerupted:
					dbPaintType = 0;
					break;
				default:
					dbPaintType = (short)paintType;
					break;
			}
			return dbPaintType;
		}

		//------------------------------------------------------------------------
		protected bool IsPaintTypeBridgePonticType( EPaintType paintType)
		{
			// Plain, PFM and gold pontics count as bridge pontics for the connector lines.
			if ( EPaintType.PFMPontic == paintType ||
				EPaintType.GoldPontic == paintType ||
				EPaintType.Pontic == paintType )
				return true;

			return false;
		}

		//------------------------------------------------------------------------
    protected bool IsPaintTypeBridgeRetainerType( EPaintType paintType)
    {
      // Plain, PFM and gold retainers count as bridge retainers for the connector lines.
      if ( EPaintType.PFMRetainer == paintType ||
        EPaintType.GoldRetainer == paintType ||
        EPaintType.RetainerCrown == paintType)
        return true;

      return false;
    }

		//------------------------------------------------------------------------
    internal BridgeLinesType GetLineTypeToPreviousTooth( short toothPos ) 
    {
      // The side facing the previous tooth is Distal in UR and LL and Mesial in every other
      // quadrant.
      switch( m_ToothCollection[toothPos-1].Quad)
      {
        case ToothPositionQuad.UR:
        case ToothPositionQuad.LL:
          return  BridgeLinesType.Distal;
        case ToothPositionQuad.UL:
        case ToothPositionQuad.LR:
        default:
          return BridgeLinesType.Mesial;
      }
    }
    //------------------------------------------------------------------------
    internal BridgeLinesType GetLineTypeToNextTooth( short toothPos ) 
    {
      // For every quadrant, including the default, this returns the side opposite to
      // GetLineTypeToPreviousTooth.
      switch( m_ToothCollection[toothPos-1].Quad)
      {
        case ToothPositionQuad.UR:
        case ToothPositionQuad.LL:
          return  BridgeLinesType.Mesial;
        case ToothPositionQuad.UL:
        case ToothPositionQuad.LR:
        default:
          return BridgeLinesType.Distal;
      }
    }
    //------------------------------------------------------------------------		
		#endregion

  }
}
