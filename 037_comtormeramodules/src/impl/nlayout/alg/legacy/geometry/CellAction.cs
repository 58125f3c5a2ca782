namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	/// <summary>
	/// Callback run over lattice cells. The walk stops once the continue flag turns false.
	/// </summary>
	public interface CellAction
	{
		/// <summary>performs action on lattice, current row and col are also passed</summary>
		void  process(int row, int col);
		/// <summary>continue next step or not</summary>
		bool  getContinueFlag();
		/// <summary>provide lattice for usage in process method </summary>
		Lattice getLattice();
	}
}
