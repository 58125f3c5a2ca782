namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
	/**
	 * 设计模式执行过程中的一个错误
	 * 列出模板执行中的错误，以便得知执行哪一条语句时出现问题，并告诉用户错误原因。
	 */
	internal class TempletError : Elrevia.Together.DesignPatterns.InternalAPI.Templet.ITempletError
	{
	#region 私有数据
		/**
		 * 产生错误的位置
		 */
		private Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType meFrom;

		/**
		 * 产生错误的模板的 UPID
		 */
		private string msUPID;

		/**
		 * 错误的错误信息
		 */
		private string msMessage;

		/**
		 * 错误的发生源
		 */
		private string msSource;
	
		/**
		 * 错误的细节信息
		 */
		private string msDetail;
	#endregion

	#region 公有方法
		/**
		 * 构建由指定值创建的模板错误对象
		 * @param enFrom 错误产生的位置
		 * @param sUPID 产生错误的模板的 UPID
		 * @param sMessage 错误的错误信息
		 * @param sSource 错误的发生源
		 * @param sDetail 错误的细节信息
		 * @return TempletError 类的构造
		 */
		public TempletError(
			Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType enFrom,
			string sUPID,
			string sMessage,
			string sSource,
			string sDetail)
		{
			// Values are stored exactly as given; the source and detail strings may be empty, as
			// many callers pass "".
			this.meFrom = enFrom;
			this.msUPID = sUPID;
			this.msMessage = sMessage;
			this.msSource = sSource;
			this.msDetail = sDetail;
		}

		/**
		 * 返回产生该错误的位置
		 * @return TempletErrorType 错误产生的位置
		 */
		public Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType From
		{
			get
			{
				return meFrom;
			}
		}

		/**
		 * 返回产生错误的模板的 UPID
		 * @return string  产生错误的模板的 UPID
		 */
		public string UPID
		{
			get
			{
				return msUPID;
			}
		}

		/**
		 * 返回错误的错误信息
		 * @return string 错误的错误信息
		 */
		public string Message
		{
			get
			{
				return msMessage;
			}
		}

		/**
		 * 返回错误的发生源
		 * @return string 错误的发生源
		 */
		public string Source
		{
			get
			{
				return msSource;
			}
		}

		/**
		 * 返回该错误的细节信息
		 * @return string 错误的细节信息
		 */
		public string Detail
		{
			get
			{
				return msDetail;
			}
		}
	#endregion
	}
}
