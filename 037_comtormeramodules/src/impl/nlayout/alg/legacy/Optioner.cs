namespace com.tormera.modules.impl.nlayout.alg.legacy{
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.tormera.modules.impl.nlayout.alg.legacy;

/// <summary>The class defining parameters to control the behavior of the layouter's diverse features.
	/// </summary>
public sealed class Optioner : LayoutOptions
{
	/// <summary>
	/// Holds every tuning knob of the legacy layouter. The constructor sets defaults, and
	/// setLayoutQuality overrides a subset.
	/// </summary>
	public int layoutType;
	/// <summary>Orthogonal edge routing if true </summary>
	public bool bOrthogonalMode;

	/// <summary>Minimal space between vertices in horisontal direction </summary>
	public int nSpaceH;

	/// <summary>Minimal space between vertices in vertical direction </summary>
	public int nSpaceV;

	/// <summary>Space between links by x or y direction </summary>
	public int nLinesSpace;

	/// <summary>Space between rectangular shapes </summary>
	public int nRectanglesSpace;

	/// <summary>Space between icons </summary>
	public int nIconsSpace;

	/// <summary>Space between parallel dummy edge segments </summary>
	public int nDummiesSpaceH;

	/// <summary>Space between dummy vertices and real(original) edges in vertical direction </summary>
	public int nDummySpaceH;

	/// <summary>Space between connected components </summary>
	public int nComponentsSpace;

	/// <summary>Minimal space between the components in the same line </summary>
	public int nMinComponentsSpace;

	/// <summary>The right bound x-coordinate leftward shift step. Used by the <code>RightBound</code> class </summary>
	public int rightBoundStep;
	/// <summary>
	/// Fields below without a summary are used by other classes and carry no shown rule here.
	/// </summary>
	public int nOutermostSpacePercents;
	public int selfConnectYLinkSize;
	public int nInjectionChangeThreshold;
	public int noIconsExt;
	public int minExpandPipe;
	public int minFirstSegLength;
	public int mediumIconAdd;
	public int levelsJustification;
	public bool pagingFlag;
	public int pageWidth;
	public int pageHeight;
	public int pageMargin;
	public int startX;
	public int startY;
	public int orientation;
	public int semiautoNodeLayoutStep;
	public int semiautoNodeLayoutMinLinkedDistance;
	
	/// <summary>The side of the grid cell used for the <code>RouteTools.myArrPoints</code> table </summary>
	public int pointsCellSize;

	/// <summary>The side of the grid cell used for the <code>RouteTools.myArrLines</code> table </summary>
	public int linesCellSize;

	/// <summary>The side of the grid cell used for the <code>RouteTools.myArrRects</code> table </summary>
	public int rectanglesCellSize;

	/// <summary>The side of the grid cell used for the <code>IAAdjuster.goodRectanglesTable</code> table </summary>
	public int gRectanglesCellSize;
	public bool smartLevels;
	public bool adjustComponents;

	/// <summary>Used by the *Level classes. Shows if the specified method phase is directed or not </summary>
	public bool[] BCMethodPhasesDirected;

	/// <summary>Used by the *Level classes. Shows if the hinveck ordering is to be performed in a specified method phase </summary>
	public bool[] BCMethodPhasesHOrdering;

	/// <summary>Used by the *Level classes. Shows if the hinveck mixing is to be performed in a specified method phase </summary>
	public bool[] BCMethodPhasesMixing;
	public int nXCoordsPhase1Iterations;
	public int nXCoordsPhase2Iterations;
	public int nInjectionsAssignerPasses;
	public int routingFlags;
	public bool addStrongOrders;
	public bool addNearInjectionsOrders;
	public bool separateNearInjections;
	public bool optimizeBends;
	public bool stupidIcons;
	public int nIconsShiftStep;
	public bool incrementAfterAuto;
	public bool fineTuneLevels;
	public int userFocusX;
	public int userFocusY;
	
	/// <summary>The constructor.
	/// </summary>
	/// <param name="layoutType">auto, semiautomatic, or strict layout kind
	/// </param>
	/// <param name="linksType">orthogonal or flow edge style
	/// </param>
	public Optioner(int layoutType, int linksType)
	{
		// This temporary value is overwritten by the parameter further down; the defaults below do
		// not depend on it.
		this.layoutType = - 1; //  auto by default
		
		//  orthogonal mode by default
		bOrthogonalMode = true;
		
		nSpaceH = 20;
		nSpaceV = 40;
		nLinesSpace = 10;
		nRectanglesSpace = 10;
		nIconsSpace = 0;
		
		// The dummy spacings are derived from nLinesSpace and nSpaceH. Changing those after
		// construction does not update them.
		nDummiesSpaceH = nLinesSpace;
		nDummySpaceH = nSpaceH / 2;
		
		nComponentsSpace = 20;
		nMinComponentsSpace = 10;
		rightBoundStep = 20;
		nOutermostSpacePercents = 20;
		
		selfConnectYLinkSize = 40;
		
		nInjectionChangeThreshold = 30;
		noIconsExt = 10;
		minExpandPipe = 40;
		minFirstSegLength = 10;
		mediumIconAdd = 20;
		levelsJustification = 4;
		
		pagingFlag = false;
		pageWidth = 1000;
		pageHeight = 1400;
		pageMargin = 10;
		// The start offset defaults to the page margin; setStartOffset replaces it without
		// checking the margin.
		startX = pageMargin;
		startY = pageMargin;
		
		orientation = 1;
		semiautoNodeLayoutStep = 10;
		semiautoNodeLayoutMinLinkedDistance = 20;
		
		pointsCellSize = 300;
		linesCellSize = 300;
		rectanglesCellSize = 300;
		gRectanglesCellSize = 300;
		
		smartLevels = true;
		adjustComponents = false;
		
		BCMethodPhasesDirected = null;
		BCMethodPhasesHOrdering = null;
		BCMethodPhasesMixing = null;
		
		nXCoordsPhase1Iterations = 2;
		nXCoordsPhase2Iterations = 1;
		nInjectionsAssignerPasses = 1;
		routingFlags = 0;
		addStrongOrders = true;
		addNearInjectionsOrders = true;
		separateNearInjections = true;
		optimizeBends = true;
		stupidIcons = false;
		
		nIconsShiftStep = 5;
		incrementAfterAuto = false;
		fineTuneLevels = true;
		
		userFocusX = 0;
		userFocusY = 0;
		
		this.layoutType = layoutType;

		// Only 1, meaning flow, and 2, meaning orthogonal, are accepted. Any other value throws
		// OPTN001 after the defaults are set.
		switch(linksType)
		{
			
			case 1: 
				bOrthogonalMode = false;
				
				// Flow style separates dummies by the full horizontal spacing. Orthogonal uses the
				// line spacing and half the horizontal spacing: 10 and 20 / 2 = 10.
				nDummiesSpaceH = nSpaceH;
				nDummySpaceH = nSpaceH;
				
				break;
			
			
			case 2: 
				bOrthogonalMode = true;
				
				nDummiesSpaceH = nLinesSpace;
				nDummySpaceH = nSpaceH / 2;
				
				break;
			
			default: 
				throw new java.lang.RuntimeException("OPTN001");

		}
	}
	
	/// <summary>
	/// Only semiauto and auto layouts take the presets; other layout types keep the constructor
	/// values. Call this after the constructor, because bOrthogonalMode selects the routing flags.
	/// </summary>
	public void  setLayoutQuality(int quality)
	{
		if ((layoutType == LayoutOptions.LAYOUTTYPE_SEMIAUTO) || (layoutType == LayoutOptions.LAYOUTTYPE_AUTO))
		{
			switch (quality)
			{
				case LayoutOptions.LAYOUTQUALITY_DRAFT:  //  low quality, fast layout
					adjustComponents = false;
					fineTuneLevels = false;
					// The three per-phase arrays must keep the same length for a quality level: 2,
					// 5 or 10 phases.
					BCMethodPhasesDirected = new bool[2];
					BCMethodPhasesDirected[0] = true;
					BCMethodPhasesDirected[1] = false; //  num of BC phases - 1
					BCMethodPhasesHOrdering = new bool[2];
					BCMethodPhasesHOrdering[0] = false;
					BCMethodPhasesHOrdering[1] = false;
					BCMethodPhasesMixing = new bool[2];
					BCMethodPhasesMixing[0] = false;
					BCMethodPhasesMixing[1] = false;
					nXCoordsPhase1Iterations = 1;
					nXCoordsPhase2Iterations = 0;
					nInjectionsAssignerPasses = 1;
					//  routing flags
					if (bOrthogonalMode)
					{
						//  we couldn't upgrade even in simple case: contractor used directly
						routingFlags = 1048575;
						addStrongOrders = false;
						addNearInjectionsOrders = false;
						optimizeBends = false;
						stupidIcons = true;
					}
					else
					{
						//  we couldn't upgrade even in simple case:
						//  "square" connection points
						
						routingFlags = 782591;
						addStrongOrders = false;
						optimizeBends = false;
						stupidIcons = true;
					}
					
					break;
				
				case LayoutOptions.LAYOUTQUALITY_NORMAL:  //  'usual' quality, decent layout
					adjustComponents = true;
					fineTuneLevels = false;
					BCMethodPhasesDirected = new bool[5];
					{
						BCMethodPhasesDirected[0] = true;
						BCMethodPhasesDirected[1] = true;
						BCMethodPhasesDirected[2] = true;
						BCMethodPhasesDirected[3] = false;
						BCMethodPhasesDirected[4] = false;
					} //  num of BC phases - 1
					BCMethodPhasesHOrdering = new bool[5];
					{
						BCMethodPhasesHOrdering[0] = false;
						BCMethodPhasesHOrdering[1] = true;
						BCMethodPhasesHOrdering[2] = false;
						BCMethodPhasesHOrdering[3] = true;
						BCMethodPhasesHOrdering[4] = true;
					}
					BCMethodPhasesMixing = new bool[5];
					{
						BCMethodPhasesMixing[0] = false;
						BCMethodPhasesMixing[1] = true;
						BCMethodPhasesMixing[2] = false;
						BCMethodPhasesMixing[3] = true;
						BCMethodPhasesMixing[4] = false;
					}
					nXCoordsPhase1Iterations = 1;
					nXCoordsPhase2Iterations = 1;
					nInjectionsAssignerPasses = 1;
					//  routing flags
					if (bOrthogonalMode)
					{
						routingFlags = 1048575;
						addStrongOrders = true;
						addNearInjectionsOrders = true;
						separateNearInjections = true;
						optimizeBends = false;
						stupidIcons = true;
					}
					else
					{
						routingFlags = 32;
						addStrongOrders = true;
						optimizeBends = false;
						stupidIcons = true;
					}
					
					break;
				
				case LayoutOptions.LAYOUTQUALITY_GOOD:  //  default quality, good layout
				// Excellent shares the Good preset. It differs only in enabling incrementAfterAuto
				// for auto layouts below.
				case LayoutOptions.LAYOUTQUALITY_EXCELLENT:  //  the best quality, too slow
					adjustComponents = true;
					fineTuneLevels = true;
					BCMethodPhasesDirected = new bool[10];
					{
						BCMethodPhasesDirected[0] = true;
						BCMethodPhasesDirected[1] = true;
						BCMethodPhasesDirected[2] = true;
						BCMethodPhasesDirected[3] = true;
						BCMethodPhasesDirected[4] = true;
						BCMethodPhasesDirected[5] = false;
						BCMethodPhasesDirected[6] = false;
						BCMethodPhasesDirected[7] = false;
						BCMethodPhasesDirected[8] = false;
						BCMethodPhasesDirected[9] = false;
					} //  num of BC phases - 1
					BCMethodPhasesHOrdering = new bool[10];
					{
						BCMethodPhasesHOrdering[0] = true;
						BCMethodPhasesHOrdering[1] = true;
						BCMethodPhasesHOrdering[2] = true;
						BCMethodPhasesHOrdering[3] = true;
						BCMethodPhasesHOrdering[4] = false;
						BCMethodPhasesHOrdering[5] = true;
						BCMethodPhasesHOrdering[6] = true;
						BCMethodPhasesHOrdering[7] = true;
						BCMethodPhasesHOrdering[8] = true;
						BCMethodPhasesHOrdering[9] = true;
					}
					BCMethodPhasesMixing = new bool[10];
					{
						BCMethodPhasesMixing[0] = false;
						BCMethodPhasesMixing[1] = true;
						BCMethodPhasesMixing[2] = true;
						BCMethodPhasesMixing[3] = true;
						BCMethodPhasesMixing[4] = false;
						BCMethodPhasesMixing[5] = false;
						BCMethodPhasesMixing[6] = true;
						BCMethodPhasesMixing[7] = true;
						BCMethodPhasesMixing[8] = false;
						BCMethodPhasesMixing[9] = false;
					}
					nXCoordsPhase1Iterations = 2;
					nXCoordsPhase2Iterations = 2;
					nInjectionsAssignerPasses = 2;
					//  routing flags
					if (bOrthogonalMode)
					{
						routingFlags = 1048575;
						addStrongOrders = true;
						addNearInjectionsOrders = true;
						separateNearInjections = true;
						optimizeBends = true;
						stupidIcons = false;
					}
					else
					{
						routingFlags = 0;
						addStrongOrders = true;
						optimizeBends = true;
						stupidIcons = false;
					}
					
					break;
				
				default: 
					// Unknown quality throws OPTN002, but only for auto and semiauto layout types.
					throw new java.lang.RuntimeException("OPTN002");
				
			}
		}
		// This check runs even when the switch was skipped, but it only applies to auto layouts.
		if (layoutType == LayoutOptions.LAYOUTTYPE_AUTO && quality == LayoutOptions.LAYOUTQUALITY_EXCELLENT)
		{
			incrementAfterAuto = true;
		}
	}
	
	
	/// <summary>Sets the layout vertiical direction </summary>
	/// <param name="direction">layout vertical direction
	/// </param>
	public void setVerticalDirection(int direction)
	{
		orientation = direction;
	}
	
	
	/// <summary>Sets the way of nodes justification </summary>
	/// <param name="just">nodes justification
	/// </param>
	public void setNodeJustification(int just)
	{
		levelsJustification = just;
	}
	
	
	/// <summary>Sets the print grid parameters. Should be invoked before the layout invocation.
	/// </summary>
	/// <param name="w">print grid cell width
	/// </param>
	/// <param name="h">print grid cell height
	/// </param>
	public void setPrintGrid(int w, int h)
	{
		// Setting a print grid always turns paging on. Nothing shown here turns it back off.
		pagingFlag = true;
		pageWidth = w;
		pageHeight = h;
	}
	
	
	/// <summary>Sets the layout offset </summary>
	public void setStartOffset(int x, int y)
	{
		startX = x;
		startY = y;
	}
	
	
	/// <summary>Sets the layout focus for semiautomatic layout </summary>
	/// <param name="x">abscissa
	/// </param>
	/// <param name="y">ordinate
	/// </param>
	public void setUserFocus(int x, int y)
	{
		userFocusX = x;
		userFocusY = y;
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
