// Stand-in numbers: the units' real memory map is hidden behind BankLookup.Value(n) and is not
// given here. Each number below is chosen only to fit what its callers show.
internal static class BankLookup
{
    private static readonly int[] Values =
    {
        1,  // 0: buffer length, 'enabled' byte, true flag
        0,  // 1: first index, 'disabled' byte
        2,  // 2: command-entry buffer length
        0,  // 3: not used
        2,  // 4: speed-limit offset in bank 10
        0,  // 5: not used
        1,  // 6: activation bank
        2,  // 7: speed-limit bank
        0,  // 8: activation offset in bank 6
        0,  // 9: speed-limit offset in bank 7
        3,  // 10: bank
        4,  // 11: activation bank read by SecondaryChannelAccess
        0,  // 12: activation offset in bank 11
        3,  // 13: second byte of the activation command entry
        5,  // 14: command-entry bank
        4,  // 15: speed-limit command-entry offset
        0   // 16: activation offset in bank 10
    };

    public static int Value(int index)
    {
        return Values[index];
    }
}
