/// <summary>
/// Keeps the bank list, value read and message parsing of SecondaryChannelAccess, including its
/// masked boolean check, but reads activation from the value bank at another offset. It writes both
/// settings straight into that bank, wrapping each write in an unlock and a lock.
/// </summary>
internal class TertiaryChannelAccess : SecondaryChannelAccess
{
    public TertiaryChannelAccess(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    protected override void ReadPrimaryBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)BankLookup.Value(10),
            (byte)BankLookup.Value(16), (byte)BankLookup.Value(0),
            RegistrationFeedback, node);
    }

    protected override void ImplementSetActivation(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The payload is sized by index 0, as in PrimaryChannelAccess, rather than by the Value(2)
        // command layout of the base class.
        byte[] activationData = new byte[BankLookup.Value(0)];
        activationData[BankLookup.Value(1)] = (byte)(enabled ? BankLookup.Value(0) : BankLookup.Value(1));

        UnlockMemoryBank((ushort)BankLookup.Value(10), node);

        // write the execution sequence
        WriteMemoryBank((ushort)BankLookup.Value(10),
            (byte)BankLookup.Value(16), activationData, node);

        LockMemoryBank((ushort)BankLookup.Value(10), node);
    }

    /// <summary>
    /// The value is written at offset index 4 of bank index 10, the same place the inherited
    /// ReadSecondaryBank reads, so it round-trips through ParseIntMessage.
    /// </summary>
    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] speedLimit = new byte[BankLookup.Value(0)];
        speedLimit[BankLookup.Value(1)] = (byte)(value / SCALE_FACTOR);

        UnlockMemoryBank((ushort)BankLookup.Value(10), node);
        WriteMemoryBank((ushort)BankLookup.Value(10),
            (byte)BankLookup.Value(4), speedLimit, node);
        LockMemoryBank((ushort)BankLookup.Value(10), node);
    }
}
