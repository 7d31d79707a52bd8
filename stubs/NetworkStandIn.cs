// Stand-in for the units on the network, devices these machines lack: it keeps each node's banks
// as bytes, writes a bank only while it is unlocked, takes command entries in without carrying
// them out, and answers each read from the bytes it holds.
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class NetworkStandIn : ICommunicationManager
{
    private const int BankSize = 256;

    private readonly HashSet<(int, ushort)> unlocked = new();

    /// <summary>
    /// Every bank held, by node address and bank number: the units' own state.
    /// </summary>
    public Dictionary<(int Address, ushort Bank), byte[]> Banks { get; } = new();

    public byte[] Bank(NetworkNode node, ushort bank)
    {
        if (!Banks.TryGetValue((node.Address, bank), out byte[] bytes))
        {
            bytes = Banks[(node.Address, bank)] = new byte[BankSize];
        }
        return bytes;
    }

    public bool IsUnlocked(NetworkNode node, ushort bank)
    {
        return unlocked.Contains((node.Address, bank));
    }

    public void ReadMemoryBank(NetworkNode node, ushort bank, byte offset, byte length,
        Action<CommunicationMessage> callback)
    {
        callback(new CommunicationMessage { Data = Bank(node, bank)[offset..(offset + length)] });
    }

    public void WriteMemoryBank(NetworkNode node, ushort bank, byte offset, byte[] data)
    {
        if (IsUnlocked(node, bank))
        {
            data.CopyTo(Bank(node, bank), offset);
        }
    }

    public void UnlockMemoryBank(NetworkNode node, ushort bank)
    {
        unlocked.Add((node.Address, bank));
    }

    public void LockMemoryBank(NetworkNode node, ushort bank)
    {
        unlocked.Remove((node.Address, bank));
    }

    public void WriteCommandEntry(NetworkNode node, ushort bank, byte offset, byte[] data, bool execute)
    {
        // Carrying the entry out is the unit's own work; the stand-in only takes it in.
        data.CopyTo(Bank(node, bank), offset);
    }
}
