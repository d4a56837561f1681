/*
 * Holds the error state and byte and file counters of one download run, and turns them into size
 * text, a progress fraction and completion flags.
 */
using UnityEngine;

namespace Start.Model
{
	public class DownloadInfo
	{
		public int ErrorCode;
		public string ErrorMessage;
		public long DownloaddedSize;
		public long TotalSize;
		public int DownloaddedCount;
		public int TotalCount;

		public UpdatePack CurrentPack;

		public string DownloaddedSizeText
		{
			get
			{
				return sizeString(DownloaddedSize);
			}
		}

		public string TotalSizeText
		{
			get
			{
				return sizeString(TotalSize);
			}
		}

		public float TotalProgress { get { return TotalSize != 0 ? DownloaddedSize / (float)TotalSize : 0; } }

		/// <summary>
		/// Done means exactly equal byte counts, so a run with zero total and zero downloaded
		/// counts as done. Success also needs ErrorCode 0.
		/// </summary>
		public bool IsDone { get { return DownloaddedSize == TotalSize; } }

		public bool Success { get { return ErrorCode == 0 && IsDone; } }

		string sizeString(long size)
		{
			// Sizes above 1 MiB get one decimal and "M"; the rest are whole "K", so exactly
			// 1048576 shows as "1024K".
			if (size > 1024 * 1024)//M
				return (size / 1024f / 1024f).ToString("0.0") + "M";
			else//K
				return (size / 1024f).ToString("0") + "K";
		}
	}
}
