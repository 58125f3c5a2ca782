/*
 * Runs the legacy layout service on a chain of ten 20 by 20 nodes joined by nine links and prints
 * each node's resulting coordinates to standard error.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using Vector = java.util.Vector;

namespace com.tormera.modules.impl.nlayout.alg.legacy.test
{
    public class Test
    {
        static public void main(string[] args)
        {
            // The constructed object is not kept; everything below works through the shared
            // factory returned by getInstance.
            new LayoutFactoryImpl();
            LayoutFactory layoutFactory = LayoutFactory.getInstance();
            Vector nodes = new Vector();
            Vector links = new Vector();
            
            for (int i = 0; i < 10; i++)
            {
                LayoutNode node = layoutFactory.createNode();
                node.setHeight(20);
                node.setWidth(20);
                node.setShouldBeResized(true);
                node.setReshaped(true);
                nodes.addElement(node);
            }
            
            // Link j joins node j to node j + 1, which gives the path 0-1-2-...-9.
            for (int j = 0; j < 9; j++)
            {
                LayoutLink link = layoutFactory.createLink();
                link.setFromNode((LayoutNode)nodes.elementAt(j));
                link.setToNode((LayoutNode)nodes.elementAt(j + 1));
                links.addElement(link);
            }
            
            LayoutOptions layoutOptions = layoutFactory.createOptions(1, 1);
            layoutOptions.setLayoutQuality(2);
            com.tormera.modules.impl.nlayout.alg.legacy.service.layout.Layouter layouter = layoutFactory.createLayouter(layoutOptions);
            // The layouter gets the same vectors, so the loop below reads the results straight
            // from the node objects created above.
            layouter.doLayout(nodes, links);
            
            for (int k = 0; k < 10; k++)
            {
                LayoutNode node1 = (LayoutNode) nodes.elementAt(k);
                java.lang.System.err.println(node1.getX() + ", " + node1.getY());
            }
        }
    }
}
