/*
 * Reads and writes a device's activation state and a scaled integer value through two memory
 * banks, each chosen by a BankLookup index. Reads pass a bank, an offset, a length and a callback
 * to the base ReadMemoryBank: the activation bank goes straight to RegistrationFeedback, and the
 * value bank goes to ParseIntMessage, which rescales the byte. Writes build a payload sized by
 * BankLookup.Value(0) and put each WriteMemoryBank between an unlock and a lock of the same bank.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class PrimaryChannelAccess : MemoryBankDevice
{
    public PrimaryChannelAccess(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists the same two banks that the read and write methods below address, so keep it in step
    /// if either bank index changes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)BankLookup.Value(6),
            (ushort)BankLookup.Value(7)
        };
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankLookup.Value(6),
            (byte)BankLookup.Value(8), (byte)BankLookup.Value(0), RegistrationFeedback, node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankLookup.Value(7),
            (byte)BankLookup.Value(9), (byte)BankLookup.Value(0), ParseIntMessage, node);
    }

    protected override void ImplementSetActivation(bool enabled, NetworkNode node)
    {
        // The enabled and disabled bytes come from different lookup indices, and ParseBoolMessage
        // treats only the index-0 value as enabled, so the two methods must agree.
        byte activationValue = (byte)(enabled ? BankLookup.Value(0) : BankLookup.Value(1));
        byte[] activationData = new byte[BankLookup.Value(0)];
        activationData[BankLookup.Value(1)] = activationValue;

        // Unlock, write and lock run in this order on the same bank; keep them paired so the bank
        // is not left unlocked after the write.
        UnlockMemoryBank((ushort)BankLookup.Value(6), node);

        // write the execution sequence
        WriteMemoryBank((ushort)BankLookup.Value(6),
            (byte)BankLookup.Value(8), activationData, node);

        LockMemoryBank((ushort)BankLookup.Value(6), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] speedLimit = new byte[BankLookup.Value(0)];
        // Integer division truncates: if SCALE_FACTOR were 10, a value of 57 would be stored as 5
        // and read back by ParseIntMessage as 50; quotients above 255 do not fit in the byte cast.
        speedLimit[BankLookup.Value(1)] = (byte)(value / SCALE_FACTOR);

        UnlockMemoryBank((ushort)BankLookup.Value(7), node);
        WriteMemoryBank((ushort)BankLookup.Value(7),
            (byte)BankLookup.Value(9), speedLimit, node);
        LockMemoryBank((ushort)BankLookup.Value(7), node);
    }

    protected override void ParseBoolMessage(CommunicationMessage message)
    {
        // Any byte other than the index-0 value counts as disabled.
        bool enabled = (message.Data[BankLookup.Value(1)] == BankLookup.Value(0));
        RegistrationFeedback(enabled);
    }

    protected override void ParseIntMessage(CommunicationMessage message)
    {
        // Reverses the division in WriteValue, so the result is always a multiple of SCALE_FACTOR.
        int speedLimit = (message.Data[BankLookup.Value(1)] * SCALE_FACTOR);
        RegistrationFeedback(speedLimit);
    }
}
