/*
 * Text card that sets its own form label and writes 0x08 at chunk byte 3 after TypeCard's fields.
 */
namespace Raldelio
{
    class TypeDoguCard : TypeCard
    {
        /*通常*/
        public TypeDoguCard() : base()
        {
            this.form = "道具";
        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x08;
        }
    }
}
