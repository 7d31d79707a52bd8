using CommLayerInterface;
using NetworkLayout;
using System;

namespace CommLayer
{
    /// <summary>
    /// The way a unit type reaches a unit on the network.
    /// </summary>
    internal interface ICommunicationManager
    {
        /// <summary>
        /// Reads length bytes of a bank from offset on and hands the answer to callback.
        /// </summary>
        void ReadMemoryBank(NetworkNode node, ushort bank, byte offset, byte length,
            Action<CommunicationMessage> callback);

        void WriteMemoryBank(NetworkNode node, ushort bank, byte offset, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort bank);

        void LockMemoryBank(NetworkNode node, ushort bank);

        /// <summary>
        /// Places a command entry in a bank at offset; execute asks the unit to carry it out.
        /// </summary>
        void WriteCommandEntry(NetworkNode node, ushort bank, byte offset, byte[] data, bool execute);
    }
}
