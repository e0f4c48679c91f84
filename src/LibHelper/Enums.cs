/*
 * ClassType numbers are stored in the [ClassType] column. Several names share a value, so Article,
 * WebSite and Cat_Article all filter the same rows. AdType numbers four ad positions from 1 to 4.
 */
namespace LibHelper
{
    /// <summary>
    /// 分类类型（存于 [ClassType]，同类的各个名称取同一个值）
    /// </summary>
    public enum ClassType
    {
        文章 = 1,
        Article = 1,
        ArticleList = 1,
        StructorArticle = 1,
        WebSite = 1,
        Cat_Article = 1,
        图片资讯 = 2,
        Product = 2,
        StructorPic = 2,
        产品大类 = 2,
        Cat_Product = 2,
        AllClass = 2,
        下载 = 3,
        Down = 3,
        DownClass = 3,
        链接 = 4,
        Cat_Url = 4,
        商品小类 = 5
    }

    /// <summary>
    /// 广告位置
    /// </summary>
    public enum AdType
    {
        Img = 1,
        Pic = 2,
        SN = 3,
        ArtTopAD = 4
    }
}
