/*
 * Carries the outcome of a layout run: the resulting graph, flags for changed vertex positions,
 * vertex sizes and edge structures, and an overall result flag. All flags start false and the
 * graph starts null. Each setter changes only its own field, so the flags are independent of each
 * other and of result.
 */
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.algorithm
{
public class ManagerResponseImpl : ManagerResponse
{
  private Graph graph;
  private bool vertexPositionsChanged;
  private bool vertexSizesChanged;
  private bool edgeStructuresChanged;
  private bool result;


  public ManagerResponseImpl()
  {
    this.vertexPositionsChanged = false;
    this.vertexSizesChanged = false;
    this.edgeStructuresChanged = false;
    this.result = false;
  }


  public virtual void setGraph(Graph graph)
  {
    this.graph = graph;
  }

  public virtual Graph getGraph()
  {
    return this.graph;
  }


  public virtual bool wereVertexPositionsChanged()
  {
    return this.vertexPositionsChanged;
  }

  public virtual bool wereVertexSizesChanged()
  {
    return this.vertexSizesChanged;
  }

  public virtual bool wereEdgeStructuresChanged()
  {
    return this.edgeStructuresChanged;
  }


  public virtual void setVertexPositionsChanged(bool vertexPositionsChanged)
  {
    this.vertexPositionsChanged = vertexPositionsChanged;
  }

  public virtual void setVertexSizesChanged(bool vertexSizesChanged)
  {
    this.vertexSizesChanged = vertexSizesChanged;
  }

  public virtual void setEdgeStructuresChanged(bool edgeStructuresChanged)
  {
    this.edgeStructuresChanged = edgeStructuresChanged;
  }

  public virtual bool isResult()
  {
    return this.result;
  }

  public virtual void setResult(bool result)
  {
    this.result = result;
  }


  /// <summary>
  /// Prints only the graph, not any of the flags.
  /// </summary>
  public override string ToString()
  {
    return "ManagerResponse: \n\t graph = \n" + (graph == null ? "null" : graph.ToString()) + "\n";

  }
}
}
