// Replacement of the outside PDF417 encoder class Pdf417lib that Html/HtmlBuilder.cs calls,
// written from its calls (setText, Options, paintCode, BitColumns, CodeRows, OutBits). The
// encoding itself is handed on to the served package ZXing.Net.
using System.Collections.Generic;
using ZXing;
using ZXing.PDF417;

public class Pdf417lib
{
    /// <summary>
    /// Флаг Options: единичный бит OutBits означает светлый модуль
    /// </summary>
    public const int INVERT_BITMAP = 128;

    private string text;

    public int Options { get; set; }

    public int BitColumns { get; private set; }

    public int CodeRows { get; private set; }

    /// <summary>
    /// Модули построчно, по ((BitColumns - 1) / 8) + 1 байт на строку, старший бит первым
    /// </summary>
    public sbyte[] OutBits { get; private set; }

    public void setText(string s)
    {
        text = s;
    }

    public void paintCode()
    {
        var hints = new Dictionary<EncodeHintType, object>();
        hints[EncodeHintType.MARGIN] = 0;
        hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
        // Размеры 1x1: матрица остается в масштабе модулей, без увеличения и поворота.
        var matrix = new PDF417Writer().encode(text, BarcodeFormat.PDF_417, 1, 1, hints);
        BitColumns = matrix.Width;
        CodeRows = matrix.Height;
        int rowBytes = ((BitColumns - 1) / 8) + 1;
        OutBits = new sbyte[rowBytes * CodeRows];
        bool invert = (Options & INVERT_BITMAP) != 0;
        for (int y = 0; y < CodeRows; y++)
            for (int x = 0; x < BitColumns; x++)
                if (matrix[x, y] != invert)
                    OutBits[y * rowBytes + x / 8] |= (sbyte)(0x80 >> (x % 8));
    }
}
