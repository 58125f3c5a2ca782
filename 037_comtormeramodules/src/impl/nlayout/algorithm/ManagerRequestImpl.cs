/*
 * Carries the inputs of one layout request: the graph, print options, diagram type, property
 * manager and visible-area proportion. Every constructor runs through the three-argument one. That
 * constructor sets the proportion to 1.0 and uses DiagramType.getDiagramType(4) when no diagram
 * type is given.
 */
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.algorithm;

namespace com.tormera.modules.impl.nlayout.algorithm
{
public class ManagerRequestImpl : ManagerRequest
{
  private Graph graph;
  private PrintOptions printOptions;
  private PropertyManager propertyManager;
  private DiagramType diagramType;
  private double visibleAreaProportion;


  public ManagerRequestImpl()
    : this(null, null, null)
  {
  }

  public ManagerRequestImpl(Graph graph)
    : this(graph, null, null)
  {
  }

  public ManagerRequestImpl(Graph graph, PrintOptions printOptions)
    : this(graph, printOptions, null)
  {
  }

  public ManagerRequestImpl(Graph graph, PrintOptions printOptions, DiagramType diagramType)
  {
    visibleAreaProportion = 1.0d;

    this.graph = graph;
    this.printOptions = printOptions;

    if(diagramType != null)
      this.diagramType = diagramType;
    else
      this.diagramType = DiagramType.getDiagramType(4);
  }


  /// <summary>
  /// The property manager is not a constructor argument, so it stays null until set here.
  /// </summary>
  public virtual void setPropertyManager(PropertyManager propertyManager)
  {
    this.propertyManager = propertyManager;
  }

  public virtual PropertyManager getPropertyManager()
  {
    return this.propertyManager;
  }


  public virtual void setGraph(Graph graph)
  {
    this.graph = graph;
  }

  public virtual Graph getGraph()
  {
    return this.graph;
  }


  public virtual void setPrintOptions(PrintOptions printOptions)
  {
    this.printOptions = printOptions;
  }

  public virtual PrintOptions getPrintOptions()
  {
    return this.printOptions;
  }


  public virtual DiagramType getDiagramType()
  {
    return diagramType;
  }


  /// <summary>
  /// Unlike the constructor, this setter stores null as given instead of falling back; ToString
  /// then prints the field as "null".
  /// </summary>
  public virtual void setDiagramType(DiagramType diagramType)
  {
    this.diagramType = diagramType;
  }

  public virtual double getVisibleAreaProportion()
  {
    return visibleAreaProportion;
  }

  public virtual void setVisibleAreaProportion(double visibleAreaProportion)
  {
    this.visibleAreaProportion = visibleAreaProportion;
  }


  /// <summary>
  /// Leaves out the property manager and the visible-area proportion.
  /// </summary>
  public override string ToString()
  {
    return "ManagerRequest: graph = " + (graph == null ? "null" : graph.ToString()) +
      "\n printOptions = " + (printOptions == null ? "null" : printOptions.ToString()) +
      "\n diagram type = " + (diagramType == null ? "null" : diagramType.ToString());
  }
}
}
