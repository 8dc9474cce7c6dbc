/*
 * Text card that sets its own form label and writes 0x0A at chunk byte 3 after TypeCard's fields.
 */
namespace Raldelio
{
    class TypeSeikiCard : TypeCard
    {
        /*通常*/
        public TypeSeikiCard() : base()
        {
            this.form = "生起";
        }
        /*チャンクデーター*/
        protected override void setChunkData(byte[] data)
        {
            base.setChunkData(data);
            data[3] = 0x0A;
        }
    }
}
