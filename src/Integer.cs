using UnityEngine;

/// <summary>
/// 整数の演算クラス.
/// </summary>
public class Integer
{

    /// <summary>
    /// 文字列に変換
    /// </summary>
    public static string toHexstring(int value)
    {
        // Uppercase with no prefix or padding, e.g. 255 gives "FF"; negatives give two's
        // complement, -1 gives "FFFFFFFF".
        return value.ToString("X");
    }
}
