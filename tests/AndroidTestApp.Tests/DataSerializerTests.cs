/*
 * Writes two request types with DataSerializer.Serialize, reads them back with DeSerialize, and
 * compares fields one by one. The test sets GlobalVariable.commanRequest, which other tests share,
 * so it runs in the "GlobalVariable" collection.
 */
namespace AndroidTestApp.Tests
{
    using System;
    using System.Collections.Generic;
    using AndroidTestApp.SharedData;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Request;
    using AndroidTestApp.SharedData.Service;
    using Xunit;

    /// <summary>
    /// The wire form of the service calls: requests written by DataContractJsonSerializer must read
    /// back with Newtonsoft.
    /// </summary>
    [Collection("GlobalVariable")]
    public class DataSerializerTests
    {
        [Fact]
        public void Requests_read_back_as_they_were_written()
        {
            // The order below never sets SessionID, so the "s1" expected back can only come from
            // this global.
            GlobalVariable.commanRequest = new CommanRequest { UserID = 7, SessionID = "s1" };
            // The comment holds embedded quotes to check escaping; Weight2 is left unset on
            // purpose.
            var order = new SaveLiveOrderRequest { OrderGuid = Guid.NewGuid(), cartlist = new List<CartItem> { new CartItem { CartItemID = 4, FSID = 100, Qty1 = 2, Weight = 1.5, Weight3 = 2.25, Comment = "a \"b\"" } } };
            var orderBack = (SaveLiveOrderRequest)DataSerializer.DeSerialize(DataSerializer.Serialize(order), typeof(SaveLiveOrderRequest));
            Assert.Equal(order.OrderGuid, orderBack.OrderGuid);
            Assert.Equal("s1", orderBack.SessionID);
            var item = Assert.Single(orderBack.cartlist);
            // The expected null for Weight2 shows an unset nullable weight reads back as null, not
            // 0.
            Assert.Equal(new object[] { 4, 100, 2, 1.5, null, 2.25, "a \"b\"" }, new object[] { item.CartItemID, item.FSID, item.Qty1, item.Weight, item.Weight2, item.Weight3, item.Comment });

            var date = new DateTime(2024, 3, 5, 10, 30, 0, DateTimeKind.Local);
            var request = new OrderRequest { OrderGuid = "o1", list = new List<OrderItemRequest> { new OrderItemRequest { FSID = 100, Qty = 3 } }, imageDetail = new List<string> { "a.jpg" }, orderDetail = new OrderDetailRequest { PartyCode = "P1", DeliveryDate = date } };
            var requestBack = (OrderRequest)DataSerializer.DeSerialize(DataSerializer.Serialize(request), typeof(OrderRequest));
            Assert.Equal(3, requestBack.list[0].Qty);
            Assert.Equal("a.jpg", requestBack.imageDetail[0]);
            Assert.Equal("P1", requestBack.orderDetail.PartyCode);
            // ToLocalTime before comparing lets the check pass whether the date comes back as a
            // UTC or a local instant.
            Assert.Equal(date, requestBack.orderDetail.DeliveryDate.Value.ToLocalTime());
        }
    }
}
