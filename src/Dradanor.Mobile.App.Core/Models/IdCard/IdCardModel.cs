/*
 * Carries the two card images as raw bytes.
 */
namespace Dradanor.Mobile.App.Core.Models.IdCard
{
    public class IdCardModel : BaseModel
    {
        public byte[] FrontOfImage { get; set; }

        public byte[] BackOfImage { get; set; }

        /// <summary>
        /// Both sides must be present and non-empty. A null array counts as missing because
        /// ?.Length &gt; 0 is false for null.
        /// </summary>
        public override bool IsValid()
        {
            return FrontOfImage?.Length > 0 && BackOfImage?.Length > 0;
        }
    }
}
