/*
 * Data record linking an album category ID to its name and file name.
 */
using System;

public class CardAlbumMasterData
{
	public int Index = 0;

	public string CategoryName;

	public string CategoryFileName;

	public int CategoryID = 0;
}
