/*
 * Parses comma-separated rows from a byte buffer, with mOffset carrying the read position from one
 * ReadLine or ReadCSVLine call to the next. ReadCSVLine fixes its column count from the first row
 * it reads. The static ReadAllLine works on a TextAsset's text and does not touch the buffer.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVReader
{
    private byte[] mBuffer;
    private List<string> mTemp = new List<string>();
    int collumnCnt;
    int mOffset = 0;



    public CSVReader(byte[] bytes)
    {
        mBuffer = bytes;
    }

    public CSVReader(TextAsset asset)
    {
        mBuffer = asset.bytes;
    }

    private bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }

    /// <summary>
    /// Returns the shared mTemp list, which is cleared on the next call, so a caller must copy it
    /// to keep a row; returns null once the buffer is used up. Example: a first row "a,b,," stops
    /// at its empty third cell, fixing the width at 2; a later row "5" is resized and gets "0" for
    /// the missing cell.
    /// </summary>
    public List<string> ReadCSVLine()
    {
        mTemp.Clear();
        string line = ReadLine(true);

        if (line == null) return null;

        // Turns the two-character sequence backslash-n into a real newline, so a cell can hold
        // line breaks even though the reader ends rows at line breaks.
        line = line.Replace(@"\n", "\n");

        string[] cells = line.Split(',');
        int cellCount = (collumnCnt == 0) ? cells.Length : collumnCnt;
        if (cells.Length < cellCount) System.Array.Resize(ref cells, cellCount);

        for (int i = 0; i < cellCount; ++i)
        {
            if (string.IsNullOrEmpty(cells[i]))
            {
                if (collumnCnt.Equals(0))
                    break;

                cells[i] = "0";
            }
            mTemp.Add(cells[i]);
        }

        if (collumnCnt.Equals(0))
            collumnCnt = mTemp.Count;

        return mTemp;
    }
    /// <summary>
    /// Similar to StreamReader.ReadLine, but operating on a byte array.
    /// </summary>

    public string ReadLine(bool skipEmptyLines)
    {
        int length = mBuffer.Length;

        // Bytes below 32 are skipped, so blank lines, the '\n' of a "\r\n" pair and leading tabs
        // are all passed over.
        if (skipEmptyLines)
        {
            while (mOffset < length && mBuffer[mOffset] < 32) ++mOffset;
        }

        int end = mOffset;

        if (end < length)
        {
            for (;;)
            {
                if (end < length)
                {
                    int ch = mBuffer[end++];
                    if (ch == '\n' || ch == '\r') break;
                }
                else
                {
                    ++end;
                    break;
                }
            }

            // At buffer end, end is pushed one past length so that the "- 1" keeps the last byte
            // instead of dropping a line break: "ab" gives 3-0-1=2.
            string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);

            mOffset = end;
            return line;
        }

        mOffset = length;
        return null;
    }

    /// <summary>
    /// Faster string conversion method.
    /// </summary>
    private static string ReadLine(byte[] buffer, int start, int count)
    {
        return System.Text.Encoding.UTF8.GetString(buffer, start, count);
    }

    public static List<string> ReadAllLine(TextAsset textAsset)
    {
        string[] rows = textAsset.text.Split(new char[] { '\r', '\n' });

        List<string> ret = new List<string>();
        for (int i = 0; i < rows.Length; ++i)
        {
            if (!string.IsNullOrEmpty(rows[i]))
                ret.Add(rows[i]);
        }

        return ret;
    }
}
