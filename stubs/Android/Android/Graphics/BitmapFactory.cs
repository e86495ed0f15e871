// Stand-in for Android.Graphics.BitmapFactory: reads the size of a PNG, GIF or JPEG image; anything else does not decode (null).
namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var image = new ReadOnlySpan<byte>(data, offset, length);
            if (image.Length >= 24 && image[0] == 0x89 && image[1] == (byte)'P' && image[2] == (byte)'N' && image[3] == (byte)'G')
            {
                return new Bitmap(BigEndian(image.Slice(16, 4)), BigEndian(image.Slice(20, 4)));
            }

            if (image.Length >= 10 && image[0] == (byte)'G' && image[1] == (byte)'I' && image[2] == (byte)'F')
            {
                return new Bitmap(image[6] | (image[7] << 8), image[8] | (image[9] << 8));
            }

            for (var i = 2; image.Length >= 4 && image[0] == 0xFF && image[1] == 0xD8 && i + 9 < image.Length;)
            {
                var marker = image[i + 1];
                if (image[i] != 0xFF)
                {
                    break;
                }

                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    return new Bitmap(BigEndian(image.Slice(i + 7, 2)), BigEndian(image.Slice(i + 5, 2)));
                }

                i += 2 + BigEndian(image.Slice(i + 2, 2));
            }

            // WebP and BMP data, which Android decodes, also come out null here.
            return null;
        }

        private static int BigEndian(ReadOnlySpan<byte> bytes)
        {
            var value = 0;
            foreach (var b in bytes)
            {
                value = (value << 8) | b;
            }

            return value;
        }
    }
}
