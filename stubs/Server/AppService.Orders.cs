// Stand-in for the app's web service: the order methods (orders, drafts, special "Parchuran"
// orders, PC orders, customer party forms), kept in the state's "Orders", "SpecialOrders",
// "PCOrders" and "CustomerPartyForms" lists.
namespace Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Response;
    using Newtonsoft.Json.Linq;

    public partial class AppService
    {
        /// <summary>
        /// The special-order fields the app may change with UpdateParchuranOrder.
        /// </summary>
        private static readonly string[] SpecialOrderFields =
        {
            "ProductID", "ProductType", "SrNo", "CustomerCode", "SubPartyCode", "Kt", "Filling", "Setting", "Other",
            "Filename", "Comment", "Qty", "Qty2", "Qty3", "Weight", "Weight2", "Weight3", "OrderStatusId", "IsActive"
        };

        private List<JObject> OrdersOf(string list, JObject user)
        {
            return state.Rows(list).Where(x => (int?)x["UserID"] == (int)user["UserID"]).ToList();
        }

        /// <summary>
        /// Stores an order (or draft) with its items, details and images, and returns it with
        /// its number.
        /// </summary>
        private object SaveLiveOrder(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            string guid = (string)req["OrderGuid"];
            JArray items = req["list"] as JArray;
            if (string.IsNullOrEmpty(guid) || items == null || items.Count == 0)
            {
                return Reply(false, "Order not created, the order has no items.");
            }
            if (state.Rows("Orders").Any(x => (string)x["OrderGuid"] == guid))
            {
                return Reply(false, "OrderGuid can not be duplicate.");
            }
            var order = (JObject)req.DeepClone();
            order["UserID"] = user["UserID"];
            order["OrderNo"] = state.NextOrderNo();
            order["OrderDate"] = DateTime.Now;
            order["UpdatedDate"] = DateTime.Now;
            foreach (JObject item in ((JArray)order["list"]).OfType<JObject>())
            {
                item["OrderGuid"] = guid;
            }
            if (!(order["imageDetail"] is JArray))
            {
                order["imageDetail"] = new JArray();
            }
            if (order["orderDetail"] is JObject)
            {
                order["orderDetail"]["OrderGuid"] = guid;
            }
            state.List("Orders").Add(order);
            return new OrderResponse { IsSuccess = true, Message = "Order saved successfully.", Result = order.ToObject<OrderRequest>() };
        }

        /// <summary>
        /// An order as the order lists give it: the order's fields with its details flattened in.
        /// </summary>
        private static JObject ToOrderDetail(JObject order)
        {
            var row = new JObject();
            JObject detail = order["orderDetail"] as JObject;
            if (detail != null)
            {
                foreach (JProperty field in detail.Properties())
                {
                    row[field.Name] = field.Value.DeepClone();
                }
                row["FormDeliveryDate"] = detail["DeliveryDate"];
            }
            foreach (JProperty field in order.Properties().Where(x => x.Name != "orderDetail" && x.Name != "list"))
            {
                row[field.Name] = field.Value.DeepClone();
            }
            var items = new JArray();
            foreach (JObject item in (order["list"] ?? new JArray()).OfType<JObject>())
            {
                var line = (JObject)item.DeepClone();
                line["Weight1"] = item["Weight"];
                items.Add(line);
            }
            row["list"] = items;
            return row;
        }

        /// <summary>
        /// The caller's orders (or drafts) changed after LastSyncDate.
        /// </summary>
        private object OrderList(JObject req, bool drafts)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            DateTime? since = ServiceState.Date(req["LastSyncDate"]);
            var rows = new JArray(OrdersOf("Orders", user).Where(x => Flag(x, "IsDraft") == drafts && ServiceState.ChangedAfter(x, since)).Select(ToOrderDetail));
            return new OrderListResponse { IsSuccess = true, Message = "Success", Result = new OrderListResult { aaData = rows.ToObject<List<OrderDetailResponse>>() } };
        }

        /// <summary>
        /// Takes a draft off the server; the app puts its items into the cart.
        /// </summary>
        private BaseResponse MoveDraftToCart(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            string guid = (string)req["OrderGuid"];
            JObject draft = OrdersOf("Orders", user).FirstOrDefault(x => (string)x["OrderGuid"] == guid && Flag(x, "IsDraft"));
            if (draft == null)
            {
                return Reply(false, "Draft order not found.");
            }
            state.List("Orders").Remove(draft);
            state.AddDeletedRef("LiveOrderMaster", guid);
            return Reply(true, "Draft moved to cart.");
        }

        /// <summary>
        /// The caller's PC orders (from the data file) changed after LastSyncDate.
        /// </summary>
        private object GetPCOrderList(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            DateTime? since = ServiceState.Date(req["LastSyncDate"]);
            var rows = new JArray(OrdersOf("PCOrders", user).Where(x => ServiceState.ChangedAfter(x, since)));
            foreach (JObject row in rows.OfType<JObject>().Where(x => !(x["list"] is JArray)))
            {
                row["list"] = new JArray();
            }
            return new PCOrderListResponse
            {
                IsSuccess = true,
                Message = "Success",
                Result = new PCOrderList { sEcho = 1, iTotalRecords = rows.Count, iTotalDisplayRecords = rows.Count, aaData = rows.ToObject<List<PCAaData>>() }
            };
        }

        #region Special orders

        /// <summary>
        /// Stores a special order, not yet approved.
        /// </summary>
        private object SaveParchuranOrder(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            var order = (JObject)req.DeepClone();
            if (string.IsNullOrEmpty((string)order["UniqueGUID"]))
            {
                order["UniqueGUID"] = Guid.NewGuid().ToString();
            }
            if (state.Rows("SpecialOrders").Any(x => (string)x["UniqueGUID"] == (string)order["UniqueGUID"]))
            {
                return Reply(false, "UniqueGUID can not be duplicate.");
            }
            order["UserID"] = user["UserID"];
            if (ServiceState.Date(order["OrderDate"]) == null)
            {
                order["OrderDate"] = DateTime.Now;
            }
            order["UpdatedDate"] = DateTime.Now;
            order["IsDeleted"] = false;
            order["IsApproved"] = false;
            order["ApprovedBy"] = 0;
            order["ApprovedDate"] = null;
            state.List("SpecialOrders").Add(order);
            return new ParchuranOrderResponse { IsSuccess = true, Message = "Order has been placed successfully.", Result = order.ToObject<ParchuranOrderRequest>() };
        }

        private JObject FindSpecialOrder(JObject user, JObject req)
        {
            return OrdersOf("SpecialOrders", user).FirstOrDefault(x => (string)x["UniqueGUID"] == (string)req["UniqueGUID"] && !Flag(x, "IsDeleted"));
        }

        private object UpdateParchuranOrder(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            JObject order = FindSpecialOrder(user, req);
            if (order == null)
            {
                return Reply(false, "Order not found.");
            }
            foreach (string field in SpecialOrderFields.Where(x => req[x] != null))
            {
                order[field] = req[field].DeepClone();
            }
            order["UpdatedDate"] = DateTime.Now;
            return new ParchuranOrderResponse { IsSuccess = true, Message = "Order has been updated successfully.", Result = order.ToObject<ParchuranOrderRequest>() };
        }

        /// <summary>
        /// Marks a special order deleted; the lists then give it as deleted.
        /// </summary>
        private BaseResponse DeleteParchuranOrder(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            JObject order = FindSpecialOrder(user, req);
            if (order == null)
            {
                return Reply(false, "Order not found.");
            }
            order["IsDeleted"] = true;
            order["DeletedDate"] = DateTime.Now;
            order["UpdatedDate"] = DateTime.Now;
            state.AddDeletedRef("POrder", (string)order["UniqueGUID"]);
            return Reply(true, "Order has been deleted successfully.");
        }

        /// <summary>
        /// The caller's special orders changed after LastSyncDate, deleted ones included.
        /// </summary>
        private object GetPOrderList(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            DateTime? since = ServiceState.Date(req["LastSyncDate"]);
            var rows = new JArray(OrdersOf("SpecialOrders", user).Where(x => ServiceState.ChangedAfter(x, since)));
            return new ParchuranOrderListResponse { IsSuccess = true, Message = "Success", Result = new ParchuranOrderListResult { aaData = rows.ToObject<List<ParchuranOrderRequest>>() } };
        }

        /// <summary>
        /// The caller's special orders deleted after LastSyncDate, dated by their deletion.
        /// </summary>
        private object GetPOrderDeletedItemsApp(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            DateTime? since = ServiceState.Date(req["LastSyncDate"]);
            var result = new List<POrderDeletedItemsApp>();
            foreach (JObject order in OrdersOf("SpecialOrders", user).Where(x => Flag(x, "IsDeleted") && (since == null || ServiceState.Date(x["DeletedDate"]) > since)))
            {
                JObject product = state.Rows("Products").FirstOrDefault(x => (int?)x["ID"] == (int?)order["ProductID"]);
                result.Add(new POrderDeletedItemsApp
                {
                    DeletedID = (string)order["UniqueGUID"],
                    DesignNo = product == null ? string.Empty : (string)product["DesignNo"],
                    OrderDate = ServiceState.Date(order["DeletedDate"]) ?? DateTime.Now
                });
            }
            return new POrderDeletedItemsAppResponse { IsSuccess = true, Message = "Success", Result = result };
        }

        #endregion
    }
}
