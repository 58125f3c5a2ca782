/*
 * Prepares edges for icon placement. Every edge's group is cleared and each selected icon is reset
 * to segment -1. Each groupable edge with a selected icon is gathered with every edge sharing its
 * group id into an EdgesGroup. Then IconsPlacer places the icons.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto {
  public sealed class IconsLayouter {
    private Optioner optioner;
    private geometry.LinesManager linesManager;
    private IconsPlacer iconsPlacer;
    private java.util.Vector edgesArray;
    public IconsLayouter(Optioner optioner, geometry.LinesManager linesManager, bool transponate) : base() {
    edgesArray = null;
    this.optioner = optioner;
    this.linesManager = linesManager;
    iconsPlacer = new IconsPlacer(this.optioner, this.linesManager, transponate);
    }
    public void doLayout(java.util.Vector edgesArray) {
      IconsLayouter self = this;
      this.edgesArray = edgesArray;
      {
        // Clearing first drops groups from an earlier call, which would otherwise make the null
        // check below skip createGroup.
        int index = 0;
        while (index < this.edgesArray.size()) {
          ((Edge)this.edgesArray.elementAt(index)).myGroup = null;
          index += 1;
        }
      }
      {
        int edgeIndex = 0;
        while (edgeIndex < this.edgesArray.size()) {
          Edge edge = (Edge)this.edgesArray.elementAt(edgeIndex);
          {
            int iconIndex = 0;
            while (iconIndex < edge.getIconCount()) {
              Icon icon = edge.getIconAt(iconIndex);
              {
                if (icon.isSelected()) {
                  icon.setSegment(-1);
                  // createGroup sets myGroup on every member, this edge included, so each group id
                  // is built into a group at most once.
                  if (edge.isGroupable() && edge.myGroup == null) {
                    self.createGroup(edge);
                  }
                }
              }
              iconIndex += 1;
            }
          }
          edgeIndex += 1;
        }
      }
      iconsPlacer.placeIcons(this.edgesArray);
    }
    private void createGroup(Edge edge) {
      int groupId = edge.getGroupId();
      java.util.Vector groupEdges = new java.util.Vector();
      {
        int index = 0;
        while (index < edgesArray.size()) {
          Edge candidate = (Edge)edgesArray.elementAt(index);
          // Membership depends on group id alone; the candidate is not checked for groupability or
          // for selected icons.
          if (candidate.getGroupId() == groupId) {
            groupEdges.addElement(candidate);
          }
          index += 1;
        }
      }
      Edge[] members;
      EdgesGroup group;
      {
        int memberIndex;
        int count = groupEdges.size();
        members = new Edge[count];
        group = new EdgesGroup();
        group.id = groupId;
        group.myEdges = members;
        memberIndex = 0;
        while (memberIndex < groupEdges.size()) {
          members[memberIndex] = (Edge)groupEdges.elementAt(memberIndex);
          members[memberIndex].myGroup = group;
          memberIndex += 1;
        }
      }
    }
  }
}
