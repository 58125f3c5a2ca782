/*
 * Keeps a subset of graph elements in three maps keyed by element id: one for vertices, one for
 * simple edges and one for semi edges. A case code selects the map, and getMap maps the codes 1, 2
 * and 4 onto them. Each map is created by ensureMap on the first set or add for its case; until
 * then getMap returns null, so get, contains and getSize report nothing for that case and isInane
 * reports true. Writes go through putElements or addTo, so a later element with an existing id
 * replaces the earlier one. replenish merges another subset into this one, case by case, in the
 * order given by cases().
 */
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.nlayout.graph;


namespace com.tormera.modules.impl.nlayout.graph
{
    public class GraphSubsetImpl : GraphSubset
    {
        /// <summary>
        /// Each of the three maps stays null until a set, add or replenish call for its case
        /// creates it through ensureMap.
        /// </summary>
        private java.util.HashMap vertexMap;
        private java.util.HashMap simpleEdgeMap;
        private java.util.HashMap semiEdgeMap;

        /// <summary>
        /// Leaves all three maps null, so isInane reports true for every case until something is
        /// set or added.
        /// </summary>
        public GraphSubsetImpl()
        {
        }

        /// <summary>
        /// Each list goes to its own case. A null list still creates that case's empty map, so
        /// afterwards isInane is false for all three cases.
        /// </summary>
        public GraphSubsetImpl(java.util.ArrayList vertices, java.util.ArrayList simpleEdges, java.util.ArrayList semiEdges)
        {
            this.set(vertices, 1);
            this.set(simpleEdges, 2);
            this.set(semiEdges, 4);
        }

        /// <summary>
        /// True when the code is unknown or its map was never created; a map that exists but is
        /// empty gives false.
        /// </summary>
        public override bool isInane(sbyte someCase)
        {
            return this.getMap(someCase) == null;
        }

        public override bool isEmpty()
        {
            return com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.mapIsEmpty(this.vertexMap) && com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.mapIsEmpty(this.simpleEdgeMap) && com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.mapIsEmpty(this.semiEdgeMap);
        }

        /// <summary>
        /// ensureMap runs before the null check. An unknown case returns with no effect, while a
        /// known case with a null list still gets an empty map. Elements are added to whatever the
        /// map already holds; earlier contents are not cleared.
        /// </summary>
        public override void set(java.util.ArrayList initArray, sbyte someCase)
        {

            if (!this.ensureMap(someCase) || initArray == null)
            {
                return;
            }

            this.putElements(initArray, this.getMap(someCase));
        }

        /// <summary>
        /// Null entries are skipped. Every other entry must be a GraphElement or the cast fails.
        /// HashMap.put overwrites, so an element whose id is already present replaces the one held
        /// before.
        /// </summary>
        private void putElements(java.util.ArrayList arrayList, java.util.HashMap hashMap)
        {

            {
                for (int i = 0; i < arrayList.size(); i += 1)
                {
                    var ge = (GraphElement)arrayList.get(i);
                    if (ge != null)
                    {
                        hashMap.put(ge.getId(), ge);
                    }
                }
            }

        }

        /// <summary>
        /// Any code other than 1, 2 or 4 gives null, and so does a known code whose map is still
        /// null. The read methods below take this null to mean the case holds nothing.
        /// </summary>
        public virtual java.util.HashMap getMap(sbyte someCase)
        {
            switch (someCase)
            {
                case 1:
                    return this.vertexMap;

                case 2:
                    return this.simpleEdgeMap;

                case 4:
                    return this.semiEdgeMap;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Values come back in HashMap order. A case with no map returns null, not an empty
        /// iterator, so callers must check before iterating.
        /// </summary>
        public override java.util.Iterator get(sbyte someCase)
        {
            java.util.HashMap hashMap = this.getMap(someCase);
            return hashMap != null ? hashMap.values().iterator() : null;
        }

        public override com.tormera.modules.nlayout.graph.GraphElement get(com.tormera.modules.nlayout.identification.GraphElementId elementId, sbyte someCase)
        {
            var itemDictionary = this.getMap(someCase);
            return (GraphElement)(itemDictionary != null ? itemDictionary.get(elementId) : null);

        }

        public override bool contains(com.tormera.modules.nlayout.identification.GraphElementId elementId, sbyte someCase)
        {
            java.util.HashMap hashMap = this.getMap(someCase);
            return hashMap != null && hashMap.containsKey(elementId);
        }

        /// <summary>
        /// Gives 0 both for an unknown code and for a map that was never created.
        /// </summary>
        public override int getSize(sbyte someCase)
        {
            java.util.HashMap hashMap = this.getMap(someCase);
            return hashMap != null ? hashMap.size() : 0;
        }

        /// <summary>
        /// For a known code, creates the map on first use and returns true. It returns false only
        /// for an unknown code, which set, addTo and addAllTo use to skip the write.
        /// </summary>
        private bool ensureMap(sbyte someCase)
        {
            switch (someCase)
            {
                case 1:
                    if (this.vertexMap == null)
                    {
                        this.vertexMap = new java.util.HashMap();
                    }

                    return true;

                case 2:
                    if (this.simpleEdgeMap == null)
                    {
                        this.simpleEdgeMap = new java.util.HashMap();
                    }

                    return true;

                case 4:
                    if (this.semiEdgeMap == null)
                    {
                        this.semiEdgeMap = new java.util.HashMap();
                    }

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Stores the element under its id, replacing any element this case already holds with the
        /// same id.
        /// </summary>
        public override void addTo(com.tormera.modules.nlayout.graph.GraphElement element, sbyte someCase)
        {

            if ((element != null) && (this.ensureMap(someCase)))
            {
                this.getMap(someCase).put(element.getId(), element);
            }
        }

        /// <summary>
        /// Picks the case from the runtime type, testing Vertex first, then SimpleEdge, then
        /// SemiEdge. An element of none of these types is ignored.
        /// </summary>
        public override void addTo(com.tormera.modules.nlayout.graph.GraphElement element)
        {
            if (element == null)
            {
                return;
            }

            if (element is com.tormera.modules.nlayout.graph.Vertex)
            {
                this.addTo(element, 1);
            }
            else if (element is com.tormera.modules.nlayout.graph.SimpleEdge)
            {
                this.addTo(element, 2);
            }
            else if (element is com.tormera.modules.nlayout.graph.SemiEdge)
            {
                this.addTo(element, 4);
            }
        }

        public override void addAllTo(java.util.ArrayList elements, sbyte someCase)
        {

            if ((elements == null) || (!this.ensureMap(someCase)))
            {
                return;
            }

            this.putElements(elements, this.getMap(someCase));
        }

        /// <summary>
        /// Uses GraphUtil.getElementId, so a null element is ignored. Removal never creates a map,
        /// and an unknown case does nothing.
        /// </summary>
        public override void removeFrom(com.tormera.modules.nlayout.graph.GraphElement element, sbyte someCase)
        {
            var elementId = GraphUtil.getElementId(element);
            if (elementId == null)
            {
                return;
            }

            var map = this.getMap(someCase);

            if (map != null)
            {
                map.remove(elementId);
            }
        }

        /// <summary>
        /// The argument is cast to GraphSubsetImpl, so it must be one. Each case is merged with
        /// putAll, so on equal ids the other subset's element replaces ours. Cases where the other
        /// subset has no map leave our map untouched.
        /// </summary>
        public override void replenish(com.tormera.modules.nlayout.graph.GraphSubset replenisher)
        {

            if (replenisher == null)
            {
                return;
            }

            var arrayList = cases();

            {
                for (int i = 0; i < arrayList.size(); i += 1)
                {
                    sbyte someCase = ((java.lang.Byte)arrayList.get(i)).byteValue();
                    java.util.HashMap hashMap = ((GraphSubsetImpl)replenisher).getMap(someCase);

                    if (hashMap == null)
                    {
                        continue;
                    }

                    java.util.HashMap hashMap2 = this.getMap(someCase);

                    if (hashMap2 == null)
                    {
                        // A case we had no map for gains a new map, which then receives the other
                        // subset's entries.
                        this.ensureMap(someCase);
                        hashMap2 = this.getMap(someCase);
                    }

                    hashMap2.putAll(hashMap);
                }
            }
        }

        /// <summary>
        /// Builds a new list on every call, in the order vertex, simple edge, semi edge, with each
        /// code boxed as java.lang.Byte; replenish unboxes them in that order.
        /// </summary>
        public static java.util.ArrayList cases()
        {
            var arrayList = new java.util.ArrayList();
            arrayList.add(new java.lang.Byte(GraphSubset.VERTEX_CASE));
            arrayList.add(new java.lang.Byte(GraphSubset.SIMPLE_EDGE_CASE));
            arrayList.add(new java.lang.Byte(GraphSubset.SEMI_EDGE_CASE));
            return arrayList;
        }

        /// <summary>
        /// Any code other than 1, 2 or 4 gives "unknown".
        /// </summary>
        public static string getCaseName(sbyte someCase)
        {
            if (someCase == 1)
            {
                return "vertex";
            }

            if (someCase == 2)
            {
                return "simple edge";
            }

            if (someCase == 4)
            {
                return "semi edge";
            }

            return "unknown";
        }

        public override string ToString()
        {

            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("GraphSubset:");
            stringBuffer.append("\nvertices:\n");
            stringBuffer.append((object)this.mapToString(this.vertexMap));
            stringBuffer.append("\nsimple edges:\n");
            stringBuffer.append((object)this.mapToString(this.simpleEdgeMap));
            stringBuffer.append("\nsemi edges:\n");
            stringBuffer.append((object)this.mapToString(this.semiEdgeMap));
            return stringBuffer.ToString();
        }

        /// <summary>
        /// Puts each value on its own line in key-set order, with an extra separator before and
        /// after the list. A null map gives null rather than an empty buffer.
        /// </summary>
        private java.lang.StringBuffer mapToString(java.util.Map map)
        {
            if (map == null)
            {
                return null;
            }

            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
            const string separator = "\n";
            java.util.Iterator iterator = map.keySet().iterator();
            stringBuffer.append(separator);

            while (iterator.hasNext())
            {
                stringBuffer.append(map.get(iterator.next()));
                stringBuffer.append(separator);
            }

            stringBuffer.append(separator);
            return stringBuffer;
        }
    }
}
