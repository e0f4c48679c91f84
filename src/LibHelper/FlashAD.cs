/*
 * Renders banner ads as linked images from PicArr entries of the form "image|link|title", all
 * sized by Width and Height.
 */
using System.Text;

namespace LibHelper
{
    /// <summary>
    /// 图片轮播广告：PicArr 每项为 "图片|链接|标题"，输出该尺寸的图片链接
    /// </summary>
    public class FlashAD
    {
        public int Width;
        public int Height;
        public string[] PicArr;

        public string GetFlashAD()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string item in PicArr)
            {
                // Empty entries are skipped. An entry with fewer than three parts makes pic[1] or
                // pic[2] throw IndexOutOfRangeException, and a null PicArr throws before the loop.
                if (string.IsNullOrEmpty(item))
                    continue;
                string[] pic = item.Split('|');
                sb.Append("<a href=\"" + pic[1] + "\" target=\"_blank\"><img src=\"" + pic[0] + "\" width=\"" + Width + "\" height=\"" + Height + "\" alt=\"" + pic[2] + "\" border=\"0\" /></a>");
            }
            return sb.ToString();
        }
    }
}
