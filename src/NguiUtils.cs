/*
 * Wraps the span from a label's first six- or eight-character colour tag to its matching [-]
 * inside one [c]...[/c] pair, counting nesting depth as it scans. Init installs that parser as
 * UILabel's hook. Label text is not rewritten until Init has run. The other static helpers stand
 * alone: CleanGrid empties a container, IgnoreColorTint wraps a whole string in the same pair, and
 * SetButtonSprite gives a button one sprite for every state.
 */
using UnityEngine;

public static class NguiUtils
{
    [InitOnLoad]
    static void Init()
    {
        // Stores the parser in UILabel's hook so label text passes through ParseForceColor.
        UILabel.ParseForceColorMethod = ParseForceColor;
    }

    static string ParseForceColor(string text)
    {
        string ret = text;
        // 向后兼容现有用法。
        if (ret.Contains("[c]"))
        {
            // Text that already holds a [c] marker, such as output of IgnoreColorTint, is returned
            // as is, so it is never wrapped a second time.
            return ret;
        }

        // Depth of open colour tags: 0 means no [c] is open for the current run, 1 means the
        // outermost colour is open, and higher values mean nested colours.
        int startCount = 0;
        char tagStart = '[';
        // Example: for "[FF0000]red[-] x", a [c] is inserted at i = 0 and i moves to 10, so ++i
        // lands on 11, just past the tag. The [-] then sits at index 14 and gets "[/c]" inserted
        // at 17, giving "[c][FF0000]red[-][/c] x".
        for (int i = 0; i < ret.Length; ++i)
        {
            // 开始检查[FFFFFF]的情况。
            if (ret[i] == tagStart
                && (i + 7) < ret.Length && ret[i + 7] == ']')
            {
                // 简单的hex验证。
                if ((('0' <= ret[i + 1] && ret[i + 1] <= '9') || ('A' <= ret[i + 1] && ret[i + 1] <= 'F') || ('a' <= ret[i + 1] && ret[i + 1] <= 'f'))
                    && (('0' <= ret[i + 2] && ret[i + 2] <= '9') || ('A' <= ret[i + 2] && ret[i + 2] <= 'F') || ('a' <= ret[i + 2] && ret[i + 2] <= 'f'))
                    && (('0' <= ret[i + 3] && ret[i + 3] <= '9') || ('A' <= ret[i + 3] && ret[i + 3] <= 'F') || ('a' <= ret[i + 3] && ret[i + 3] <= 'f'))
                    && (('0' <= ret[i + 4] && ret[i + 4] <= '9') || ('A' <= ret[i + 4] && ret[i + 4] <= 'F') || ('a' <= ret[i + 4] && ret[i + 4] <= 'f'))
                    && (('0' <= ret[i + 5] && ret[i + 5] <= '9') || ('A' <= ret[i + 5] && ret[i + 5] <= 'F') || ('a' <= ret[i + 5] && ret[i + 5] <= 'f'))
                    && (('0' <= ret[i + 6] && ret[i + 6] <= '9') || ('A' <= ret[i + 6] && ret[i + 6] <= 'F') || ('a' <= ret[i + 6] && ret[i + 6] <= 'f')))
                {
                    // 如果已经处于开始的状态，就替换结束范围。
                    if (startCount == 0)
                    {
                        // Only the outermost colour gets a [c]. The jump covers the three inserted
                        // characters plus the tag's first seven, and the loop's ++i steps past the
                        // closing bracket.
                        ret = ret.Insert(i, "[c]");
                        i += 10;
                    }
                    else
                    {
                        // A nested colour tag is skipped whole without inserting anything and only
                        // raises the depth.
                        i += 7;
                    }
                    ++startCount;
                    continue;
                }
            }
            // 开始检查[AABBCCDD]的情况。
            if (ret[i] == tagStart && (i + 9) < ret.Length && ret[i + 9] == ']')
            {
                // 简单的hex验证。
                if ((('0' <= ret[i + 1] && ret[i + 1] <= '9') || ('A' <= ret[i + 1] && ret[i + 1] <= 'F') || ('a' <= ret[i + 1] && ret[i + 1] <= 'f'))
                    && (('0' <= ret[i + 2] && ret[i + 2] <= '9') || ('A' <= ret[i + 2] && ret[i + 2] <= 'F') || ('a' <= ret[i + 2] && ret[i + 2] <= 'f'))
                    && (('0' <= ret[i + 3] && ret[i + 3] <= '9') || ('A' <= ret[i + 3] && ret[i + 3] <= 'F') || ('a' <= ret[i + 3] && ret[i + 3] <= 'f'))
                    && (('0' <= ret[i + 4] && ret[i + 4] <= '9') || ('A' <= ret[i + 4] && ret[i + 4] <= 'F') || ('a' <= ret[i + 4] && ret[i + 4] <= 'f'))
                    && (('0' <= ret[i + 5] && ret[i + 5] <= '9') || ('A' <= ret[i + 5] && ret[i + 5] <= 'F') || ('a' <= ret[i + 5] && ret[i + 5] <= 'f'))
                    && (('0' <= ret[i + 6] && ret[i + 6] <= '9') || ('A' <= ret[i + 6] && ret[i + 6] <= 'F') || ('a' <= ret[i + 6] && ret[i + 6] <= 'f'))
                    && (('0' <= ret[i + 7] && ret[i + 7] <= '9') || ('A' <= ret[i + 7] && ret[i + 7] <= 'F') || ('a' <= ret[i + 7] && ret[i + 7] <= 'f'))
                    && (('0' <= ret[i + 8] && ret[i + 8] <= '9') || ('A' <= ret[i + 8] && ret[i + 8] <= 'F') || ('a' <= ret[i + 8] && ret[i + 8] <= 'f')))
                {
                    // 如果已经处于开始的状态，就替换结束范围。
                    if (startCount == 0)
                    {
                        ret = ret.Insert(i, "[c]");
                        // Same skip for the ten-character form: three inserted characters plus
                        // nine, then ++i.
                        i += 12;
                    }
                    else
                    {
                        i += 9;
                    }
                    ++startCount;
                    continue;
                }
            }

            // 是否是结束范围。
            if (ret[i] == tagStart && (i + 2) < ret.Length
                && ret[i] == '[' && ret[i + 1] == '-' && ret[i + 2] == ']')
            {
                // 仅仅在没有开始范围的时候才需要替换。
                if (startCount == 1)
                {
                    // 防止这类的情况[-]
                    if (i + 2 == ret.Length - 1)
                    {
                        // When [-] ends the string, the marker is simply appended and the scan
                        // stops, since nothing follows it.
                        ret += "[/c]";
                        --startCount;
                        break;
                    }
                    // Closing the outermost colour puts [/c] right after [-]. i is not advanced,
                    // so the scan later passes over the inserted [/c], which matches none of the
                    // patterns.
                    ret = ret.Insert(i + 3, "[/c]");
                    --startCount;
                }
                else
                {
                    // In every other case the [-] is stepped over without inserting anything, and
                    // the depth drops by one unless no colour is open.
                    i += 2;
                    if (startCount > 0) --startCount;
                }
            }
        }
        // A colour still open at the end is closed here. One [/c] is enough, because only one [c]
        // is inserted per run whatever the nesting depth.
        if (startCount > 0)
        {
            ret += "[/c]";
        }
        return ret;
    }

    public static void CleanGrid(GameObject grid)
    {
        if (null == grid)
        {
            return;
        }
        // A null grid returns early. Children are walked from the last one down because
        // DestroyImmediate removes each at once and shrinks childCount; counting upward would skip
        // children.
        for (int i = grid.transform.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }
        grid.transform.DetachChildren();
    }

    public static string IgnoreColorTint(string val)
    {
        // Wraps unconditionally, and the [c] it adds makes ParseForceColor leave the result
        // untouched.
        return "[c]" + val + "[/c]";
    }

    public static void SetButtonSprite(UIButton button, string spriteName)
    {
        // With all four states set to the same name, the button's image stays the same on hover,
        // press and disable.
        button.normalSprite = spriteName;
        button.hoverSprite = spriteName;
        button.pressedSprite = spriteName;
        button.disabledSprite = spriteName;
    }
}
