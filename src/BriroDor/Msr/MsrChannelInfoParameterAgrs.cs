namespace BriroDor.Msr
{
	/// <summary>
	/// MsrChannelInfoParameterAgrs
	/// </summary>
	public struct MsrChannelInfoParameterAgrs
	{
		/// <summary>
		/// ACP Noise BW parameter argument.
		/// </summary>
		public MsrChannelInfoParameterArrayArg AcpNoiseBw { get; set; }

		/// <summary>
		/// SEM Integration BW parameter argument.
		/// </summary>
		public MsrChannelInfoParameterArrayArg SemIntegBw { get; set; }

		/// <summary>
		/// CHP Integration BW parameter argument.
		/// </summary>
		public MsrChannelInfoParameterArg ChpIntegBw { get; set; }

		/// <summary>
		/// ACP Noise BW default value.
		/// </summary>
		public double DefaultValueAcpNoiseBw;

		/// <summary>
		/// SEM Integration BW default value.
		/// </summary>
		public double DefaultValueSemIntegBw;

		/// <summary>
		/// CHP Integration BW default value.
		/// </summary>
		public double DefaultValueChpIntegBw;
	}

	/// <summary>
	/// MsrChannelInfoParameterArg
	/// </summary>
	public struct MsrChannelInfoParameterArg
	{
		/// <summary>
		/// Default 
		/// </summary>
		public double Default { get; set; }

		/// <summary>
		/// Max 
		/// </summary>
		public double Max { get; set; }

		/// <summary>
		/// Min 
		/// </summary>
		public double Min { get; set; }
	}

	/// <summary>
	/// MsrChannelInfoParameterArrayArg
	/// </summary>
	public struct MsrChannelInfoParameterArrayArg
	{
		/// <summary>
		/// Default BS 
		/// </summary>
		public double DefaultBs { get; set; }

		/// <summary>
		/// Default MS 
		/// </summary>
		public double DefaultMs { get; set; }

		/// <summary>
		/// Max 
		/// </summary>
		public double Max { get; set; }

		/// <summary>
		/// Min
		/// </summary>
		public double Min { get; set; }
	}
}
