/*
 * Orders RecordTemplate objects by score, highest first, for non-generic sorts such as
 * ArrayList.Sort.
 */
using System.Collections;

public class RecordListSorter : IComparer {
    int IComparer.Compare(object x, object y) {
        RecordTemplate xr = (RecordTemplate)x;
        RecordTemplate yr = (RecordTemplate)y;

        if (xr.score > yr.score) return -1;
        if (xr.score < yr.score) return 1;

        return 0;
    }
}
