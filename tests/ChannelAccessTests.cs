using NetworkLayout;
using System.Collections.Generic;
using Xunit;

public class ChannelAccessTests
{
    private readonly NetworkStandIn network = new NetworkStandIn();
    private readonly NetworkNode node = new NetworkNode(1);
    /// <summary>
    /// Values are boxed here, so expected integers must be int, not byte, for Assert.Equal to match
    /// them.
    /// </summary>
    private readonly List<object> read = new List<object>();

    private MemoryBankDevice Listen(MemoryBankDevice unit)
    {
        unit.ActivationRead += enabled => read.Add(enabled);
        unit.ValueRead += value => read.Add(value);
        return unit;
    }

    private static ushort Bank(int index)
    {
        return (ushort)BankLookup.Value(index);
    }

    [Fact]
    public void UsedMemoryBanks_ListsEachTypesBanks()
    {
        Assert.Equal(new[] { Bank(6), Bank(7) }, new PrimaryChannelAccess(network).UsedMemoryBanks());
        Assert.Equal(new[] { Bank(10) }, new SecondaryChannelAccess(network).UsedMemoryBanks());
        Assert.Equal(new[] { Bank(10) }, new TertiaryChannelAccess(network).UsedMemoryBanks());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SetActivation_PrimaryAndTertiaryWriteTheBankAndLockItAgain(bool tertiary)
    {
        var unit = Listen(tertiary ? new TertiaryChannelAccess(network) : new PrimaryChannelAccess(network));
        unit.SetActivation(true, node);
        unit.ReadBanks(node);
        unit.SetActivation(false, node);
        unit.ReadBanks(node);
        // Each ReadBanks adds the activation, then the limit; the limit reads 0 because no limit
        // was written.
        Assert.Equal(new object[] { true, 0, false, 0 }, read);
        Assert.False(network.IsUnlocked(node, Bank(tertiary ? 10 : 6)));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SetValue_PrimaryAndTertiaryStoreTheLimitScaledDownAndLockTheBank(bool tertiary)
    {
        var unit = Listen(tertiary ? new TertiaryChannelAccess(network) : new PrimaryChannelAccess(network));
        unit.SetValue(87, node);
        unit.ReadBanks(node);
        // The activation reads false because its byte is still zero; 87 is stored as 8 and comes
        // back as 80.
        Assert.Equal(new object[] { false, 80 }, read);
        Assert.False(network.IsUnlocked(node, Bank(tertiary ? 10 : 7)));
    }

    [Fact]
    public void SecondarySendsActivationAndLimitAsCommandEntriesAndWritesNoBank()
    {
        var unit = new SecondaryChannelAccess(network);
        unit.SetActivation(true, node);
        unit.SetValue(87, node);
        // Only the command-entry bank 5 may exist, because a bank read or a write to an unlocked
        // bank would add another entry.
        Assert.Single(network.Banks);
        // Offsets 1 and 2 hold the activation entry's bytes 1 and 3, and offset 4 holds the limit
        // entry, 8.
        Assert.Equal(new byte[] { 1, 3, 0, 8 }, network.Bank(node, Bank(14))[1..5]);
    }

    // One node holds the state of all three types here: their activation bytes lie apart.
    [Theory]
    [InlineData(0x01, true, true)]
    [InlineData(0xF1, false, true)]
    [InlineData(0xF0, false, false)]
    public void ReadBanks_PrimaryNeedsTheExactByteWhileTheOthersTestOneBit(byte state, bool primaryOn, bool othersOn)
    {
        network.Bank(node, Bank(6))[BankLookup.Value(8)] = state;
        network.Bank(node, Bank(7))[BankLookup.Value(9)] = 9;
        network.Bank(node, Bank(11))[BankLookup.Value(12)] = state;
        network.Bank(node, Bank(10))[BankLookup.Value(16)] = state;
        network.Bank(node, Bank(10))[BankLookup.Value(4)] = 9;
        Listen(new PrimaryChannelAccess(network)).ReadBanks(node);
        Listen(new SecondaryChannelAccess(network)).ReadBanks(node);
        Listen(new TertiaryChannelAccess(network)).ReadBanks(node);
        // 0x01 reads as on for every type. 0xF1 has bit 0 set but is not 1, so only the one-bit
        // tests read it as on. A stored limit of 9 reads 90.
        Assert.Equal(new object[] { primaryOn, 90, othersOn, 90, othersOn, 90 }, read);
    }
}
