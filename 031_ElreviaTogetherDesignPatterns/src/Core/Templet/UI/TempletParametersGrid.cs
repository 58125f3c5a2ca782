using System;
using System.Windows.Forms;

using Elrevia.Together.Core.UI.PropertySheet;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.UI
{
  /// <summary>
  /// Shows a templet's input parameters as string items in a property sheet, and writes edits back
  /// to the parameters by name.
  /// </summary>
  internal class TempletParametersGrid
  {
    private IInputParameters m_objParameters;
    private PropertySheet m_Grid;


    public TempletParametersGrid(IInputParameters objParameters)
    {
      m_objParameters = objParameters;
      Init();
    }


    public Control UI
    {
      /**
       * Gets the UI control.
       * @return Control The UI control.
       */
      get
      {
        return m_Grid.TgPropertyGrid.PropertyGridControl;
      }
    }
    
    /**
     * Initializes the UI.
     */
    private void Init()
    {
      m_Grid = new PropertySheet();
      m_Grid.TgPropertyGrid.OnPropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
      
      for (int i = 0; i < m_objParameters.InputParametersCount; i++)
      {
        ITempletInputParameter objParameter = m_objParameters.getInputParameter(i);
        PropertySheetItem objPropertyItem = MakePropertyItem(objParameter);
        m_Grid.TgPropertyGrid.Items.Add(objPropertyItem);
      }
    }
    
    /**
     * Creates a new property item in order to be added to property grid.
     * @param objParameter objParameter.
     * @return PropertySheetItem The new item.
     */
    private PropertySheetItem MakePropertyItem(ITempletInputParameter objParameter)
    {
      PropertySheetItem objPropertyItem = null;
      
      // Every parameter is shown as a string, whatever its declared type.
      Type clazz = typeof(string);    
      // A non-null default overwrites any current value whenever the grid is built.
      if (objParameter.DefaultValue != null)
      {
        objParameter.Value = objParameter.DefaultValue;
      } 
      objPropertyItem = new PropertySheetItem(objParameter.Name, clazz,
          objParameter.Value, objParameter.DisplayName, null, objParameter.Description);
      
      return objPropertyItem;    
    }
    
    /**
     * Handles property changed event.
     * @param objGrid The property grid.
     * @param objItem The property item.
     */
    private void OnPropertyChanged(ITgPropertyGrid objGrid, IPropertySheetItem objItem)
    {
      // Items are matched to parameters by name, which MakePropertyItem set to the parameter name.
      String sName = objItem.Name;
      ITempletInputParameter objParameter = m_objParameters.getInputParameter(sName);
      if (objParameter != null)
      {
        objParameter.Value = objItem.Value;
      }
    }
  }
}
