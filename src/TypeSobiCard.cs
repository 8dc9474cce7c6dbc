namespace Raldelio
{
    /// <summary>
    /// Equipment card ("装備"). Its chunk type byte is 0x09.
    /// </summary>
    class TypeSobiCard : TypeCard
    {
        /*通常*/
        public TypeSobiCard() : base()
        {
            this.form = "装備";
        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x09;
        }
    }
}
