namespace CommLayerInterface
{
    /// <summary>
    /// A read's answer: Data[0] is the byte at the offset that was read.
    /// </summary>
    internal class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }
}
