using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of the unit types: starts each job on a unit through the communication manager and hands
/// what is read back to the caller through ActivationRead and ValueRead.
/// </summary>
internal abstract class MemoryBankDevice
{
    /// <summary>
    /// A speed limit is stored divided by this factor.
    /// </summary>
    protected const int SCALE_FACTOR = 10;

    private readonly ICommunicationManager commManager;

    protected MemoryBankDevice(ICommunicationManager commManager)
    {
        this.commManager = commManager;
    }

    /// <summary>
    /// Raised with a unit's activation as it is read back.
    /// </summary>
    public event Action<bool> ActivationRead;

    /// <summary>
    /// Raised with a unit's speed limit as it is read back.
    /// </summary>
    public event Action<int> ValueRead;

    public abstract List<ushort> UsedMemoryBanks();

    public void SetActivation(bool enabled, NetworkNode node)
    {
        ImplementSetActivation(enabled, node);
    }

    public void SetValue(int value, NetworkNode node)
    {
        WriteValue(value, node);
    }

    public void ReadBanks(NetworkNode node)
    {
        ReadPrimaryBank(node);
        ReadSecondaryBank(node);
    }

    protected abstract void ReadPrimaryBank(NetworkNode node);

    protected abstract void ReadSecondaryBank(NetworkNode node);

    protected abstract void ImplementSetActivation(bool enabled, NetworkNode node);

    protected abstract void WriteValue(int value, NetworkNode node);

    protected abstract void ParseBoolMessage(CommunicationMessage message);

    protected abstract void ParseIntMessage(CommunicationMessage message);

    protected void ReadMemoryBank(ushort bank, byte offset, byte length,
        Action<CommunicationMessage> callback, NetworkNode node)
    {
        commManager.ReadMemoryBank(node, bank, offset, length, callback);
    }

    protected void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node)
    {
        commManager.WriteMemoryBank(node, bank, offset, data);
    }

    protected void UnlockMemoryBank(ushort bank, NetworkNode node)
    {
        commManager.UnlockMemoryBank(node, bank);
    }

    protected void LockMemoryBank(ushort bank, NetworkNode node)
    {
        commManager.LockMemoryBank(node, bank);
    }

    protected void WriteCommandEntry(ushort bank, byte offset, byte[] data, NetworkNode node, bool execute)
    {
        commManager.WriteCommandEntry(node, bank, offset, data, execute);
    }

    /// <summary>
    /// Read callback of ReadPrimaryBank: the activation is parsed by the unit type's own rule.
    /// </summary>
    protected void RegistrationFeedback(CommunicationMessage message)
    {
        ParseBoolMessage(message);
    }

    protected void RegistrationFeedback(bool enabled)
    {
        ActivationRead?.Invoke(enabled);
    }

    protected void RegistrationFeedback(int value)
    {
        ValueRead?.Invoke(value);
    }
}
