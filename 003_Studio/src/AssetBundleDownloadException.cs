using System;

/// <summary>
/// A failed asset download: FILEIO when the file could not be written (no retry is offered),
/// NETWORK when the patch server could not be reached or answered an error.
/// </summary>
public class AssetBundleDownloadException : Exception
{
	public enum ERRORCODE
	{
		NETWORK,
		FILEIO,
	}

	public ERRORCODE errorCode;

	// リトライを提示したか
	public bool retry = false;

	public AssetBundleDownloadException(string message, ERRORCODE code) : base(message)
	{
		errorCode = code;
	}
}
