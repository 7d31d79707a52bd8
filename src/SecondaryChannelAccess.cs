/*
 * Follows the same read and write contract as PrimaryChannelAccess, but its writes go through
 * WriteCommandEntry at a separate command address instead of an unlock-write-lock sequence on the
 * bank. Activation is read from one address and the value from another bank. Both write payloads
 * are sized by BankLookup.Value(2), and the activation payload carries an extra fixed byte.
 * TertiaryChannelAccess derives from this class and replaces its writes with direct bank access.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class SecondaryChannelAccess : MemoryBankDevice
{
    public SecondaryChannelAccess(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists only the value bank; the address read by ReadPrimaryBank and the command address used
    /// by the writes are not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)BankLookup.Value(10)
        };
    }

    protected override void ReadPrimaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankLookup.Value(11),
            (byte)BankLookup.Value(12), (byte)BankLookup.Value(0), RegistrationFeedback, node);
    }

    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankLookup.Value(10),
            (byte)BankLookup.Value(4), (byte)BankLookup.Value(0), ParseIntMessage, node);
    }

    protected override void ImplementSetActivation(bool enabled, NetworkNode node)
    {
        byte activationValue = (byte)(enabled ? BankLookup.Value(0) : BankLookup.Value(1));
        byte[] activationData = new byte[BankLookup.Value(2)];
        activationData[BankLookup.Value(1)] = activationValue;
        // Besides the on/off byte, a fixed byte from lookup index 13 goes at the Value(0)
        // position, so the length from Value(2) must exceed both positions.
        activationData[BankLookup.Value(0)] = (byte)BankLookup.Value(13);

        // write the execution sequence
        WriteCommandEntry((ushort)BankLookup.Value(14),
            (byte)BankLookup.Value(0), activationData, node, BankLookup.Value(0) != 0);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] speedLimit = new byte[BankLookup.Value(2)];
        speedLimit[BankLookup.Value(1)] = (byte)(value / SCALE_FACTOR);
        // Uses the same command address as activation but a different offset, from index 15.
        WriteCommandEntry((ushort)BankLookup.Value(14),
            (byte)BankLookup.Value(15), speedLimit, node, BankLookup.Value(0) != 0);
    }

    protected override void ParseBoolMessage(CommunicationMessage message)
    {
        // The mask means only the bits of the index-0 value decide the state, and other bits in
        // the byte are ignored, unlike the whole-byte comparison in PrimaryChannelAccess.
        bool enabled = ((message.Data[BankLookup.Value(1)] & BankLookup.Value(0)) == BankLookup.Value(0));
        RegistrationFeedback(enabled);
    }

    protected override void ParseIntMessage(CommunicationMessage message)
    {
        int speedLimit = (message.Data[BankLookup.Value(1)] * SCALE_FACTOR);
        RegistrationFeedback(speedLimit);
    }
}
