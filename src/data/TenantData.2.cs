namespace data
{
	public partial class TenantData
	{
		// RouteSearch.SetTenantRoute で薄く描かない店種。値は初版にない
		public static int STORE_TYPE_ONLY_MAN {
			get { throw new System.NotImplementedException("TenantData.STORE_TYPE_ONLY_MAN"); }
		}
	}
}
