namespace NetworkLayout
{
    /// <summary>
    /// A unit on the network, told apart from the others by its address.
    /// </summary>
    internal class NetworkNode
    {
        public NetworkNode(int address)
        {
            Address = address;
        }

        public int Address { get; }
    }
}
