/*
 * Text card that sets its own form label and writes 0x0D at chunk byte 3 after TypeCard's fields.
 */
namespace Raldelio
{
    class TypeKankyoCard : TypeCard
    {
        /*通常*/
        public TypeKankyoCard() : base()
        {
            this.form = "環境";
        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x0D;
        }
    }
}
