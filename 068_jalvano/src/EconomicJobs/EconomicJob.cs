using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace jalvano.EconomicJobs
{
	/// <summary>
	/// Abstraction for economic job
	/// </summary>
	public abstract class EconomicJob
	{
		/// <summary>
		/// Table of Companies
		/// </summary>
		public DataTable dtCompanies;

		/// <summary>
		/// Flag indicating if the job is running
		/// </summary>
		public volatile bool IsRunning;

		/// <summary>
		/// The time that the job started
		/// </summary>
		public DateTime startTime;

		/// <summary>
		/// Number of chunks of rows per chunk worked on per thread
		/// </summary>
		public volatile int RowsPerChunk;

		/// <summary>
		/// Background worker thread
		/// </summary>
		protected Thread threadListenerCaller;

		/// <summary>
		/// List of IDs of jobs sent to ecoomic
		/// </summary>
		public List<int> StartJobIdList = new List<int>();

		/// <summary>
		/// List of of Ids of jobs Job Posted to ecoomic
		/// </summary>
		public List<int> EndJobIdList = new List<int>();

		/// <summary>
		/// List of IDs with errors
		/// </summary>
		public List<int> ErrorJobIdList = new List<int>();

		/// <summary>
		/// List of errors to show to the user
		/// </summary>
		public List<string> ErrorList = new List<string>();

		/// <summary>
		/// Running number of total lines processed
		/// </summary>
		public int totallines_processed = 0;

		/// <summary>
		/// Running number of total header lines processed
		/// </summary>
		public int totalliheader_processed = 0;

		/// <summary>
		/// Running number a Total amount of processed headers
		/// </summary>
		public double TotalAmount = 0;

		/// <summary>
		/// Running number of total fee of processed headers
		/// </summary>
		public long TotalGbry = 0;

		/// <summary>
		/// Maximum number of session threads that should be opened
		/// </summary>
		public int MaximumNumberOfSession = 8;

		/// <summary>
		/// Indicator of debug mode
		/// </summary>
		public bool isDebugMode = false;

		/// <summary>
		/// if true then all jobs run parallel else single thread
		/// </summary>
		public bool IsParallel;

		/// <summary>
		/// Job executer
		/// </summary>
		public int EconomicId;

		/// <summary>
		/// Starts the run of the headers and their lines; the listener hears of its progress
		/// </summary>
		public abstract void Start(IEconomicJobExecuter listener, bool isDebugMode, DataTable dtHeader, DataTable dtLines);

		/// <summary>
		/// Stops the run
		/// </summary>
		public abstract void Stop();
	}
}
