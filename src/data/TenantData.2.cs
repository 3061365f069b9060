namespace data
{
	public partial class TenantData
	{
		// 人が通るだけの種類(通路・階段・入口・空き部屋など店種のないもの): RouteSearch.SetTenantRoute で薄く描かない
		public const int STORE_TYPE_ONLY_MAN = STORETYPE_NONE;
	}
}
