/*
 * Keeps members' shipping addresses: the lookup by id, the default switch and the delete all also
 * match the owner's uid, so the id of another member's address finds or changes nothing.
 */
using Ralvovo.Factory;
using Ralvovo.Model;

namespace Ralvovo.Services
{
    /// <summary>
    /// Members' shipping addresses (table user_shipaddresses).
    /// </summary>
    public static class User_Shipaddresses
    {
        private const string T = "user_shipaddresses";

        /// <summary>
        /// The default address comes first, the rest in id order.
        /// </summary>
        public static List<User_ShipaddressesInfo> GetByUid(long uid) => DbHelper.GetList<User_ShipaddressesInfo>(T, "uid=@p0", "isdefault desc,id asc", uid);

        public static User_ShipaddressesInfo GetShipAddressByIdAndUid(long id, long uid) => DbHelper.Get<User_ShipaddressesInfo>(T, "id=@p0 and uid=@p1", id, uid);

        /// <summary>
        /// Matches on the id alone; 1 when DbHelper.Update reports success, else 0.
        /// </summary>
        public static int Update(User_ShipaddressesInfo info) => DbHelper.Update(T, info, "id") ? 1 : 0;

        /// <summary>
        /// Makes this address the owner's only default one.
        /// </summary>
        public static void UpdateShipAddressIsDefault(long id, long uid) => DbHelper.Execute("update user_shipaddresses set isdefault=(case when id=@p0 then 1 else 0 end) where uid=@p1", id, uid);

        public static int Insert(User_ShipaddressesInfo info) => DbHelper.Insert(T, info, "id") > 0 ? 1 : 0;

        public static bool DeleteShipAddress(long id, long uid) => DbHelper.Execute("delete from user_shipaddresses where id=@p0 and uid=@p1", id, uid) > 0;
    }
}
