// Stand-in for the app's web service: the methods of AppService.svc and Service1.svc, each
// worked out from the state and the request, replying with the shared data library's own
// response classes.
namespace Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using AndroidTestApp.SharedData.Models;
    using AndroidTestApp.SharedData.Models.Response;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The service methods, called by name with the request object (the request's InputData).
    /// </summary>
    public partial class AppService
    {
        private readonly ServiceState state;
        private readonly Random random = new Random();

        /// <summary>
        /// Gets or sets where one-time codes are written, standing in for the e-mail (null: nowhere).
        /// </summary>
        public TextWriter Log { get; set; }

        public AppService(ServiceState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Calls the named method. Returns the reply object, a string for the HTML methods, or
        /// null when there is no such method.
        /// </summary>
        public object Invoke(string method, JObject req)
        {
            switch (method)
            {
                case "AppLogin": return AppLogin(req);
                case "GetDatabaseUpdate": return GetDatabaseUpdate(req);
                case "GetDatabaseUpdateApp": return GetDatabaseUpdateApp(req);
                case "GetFirsttimeDownloadStatics": return GetFirsttimeDownloadStatics(req);
                case "GetAllProductGPListV2": return GetAllProductGPListV2(req);
                case "DownloadProcessComplete": return DownloadProcessComplete(req);
                case "SaveLiveOrder": return SaveLiveOrder(req);
                case "GetOrderList": return OrderList(req, false);
                case "GetDraftList": return OrderList(req, true);
                case "MoveDraftToCart": return MoveDraftToCart(req);
                case "GetPCOrderList": return GetPCOrderList(req);
                case "SaveParchuranOrder": return SaveParchuranOrder(req);
                case "UpdateParchuranOrder": return UpdateParchuranOrder(req);
                case "DeleteParchuranOrder": return DeleteParchuranOrder(req);
                case "GetPOrderList": return GetPOrderList(req);
                case "GetPOrderDeletedItemsApp": return GetPOrderDeletedItemsApp(req);
                case "SendFeedback": return SendFeedback(req);
                case "AppForgotPassword": return AppForgotPassword(req);
                case "AppForgotPasswordRecover": return AppForgotPasswordRecover(req);
                case "AppChangePassword": return AppChangePassword(req);
                case "UpdateCustomerProfile": return UpdateCustomerProfile(req);
                case "GetCustomerProfileData": return GetCustomerProfileData(req);
                case "SyncAppData": return SyncAppData(req);
                case "SyncAppDataAdminComplete": return SyncAppDataAdminComplete(req);
                case "SendAppProductDesignData": return StoreOnUser(req, "ProductDesignNos");
                case "AppLoginUserLog": return AppLoginUserLog(req);
                case "GetWebNewsDataWebHtml":
                    return string.Concat(state.Rows("News").OrderByDescending(x => ServiceState.Date(x["Date"])).Select(x => (string)x["Html"]));
                case "GetAboutUsDataWebHtml": return (string)state.Data["AboutUsHtml"] ?? string.Empty;
                case "GetContactUsDataWebHtml": return (string)state.Data["ContactUsHtml"] ?? string.Empty;
            }
            return null;
        }

        #region Helpers

        private static BaseResponse Reply(bool isSuccess, string message)
        {
            return new BaseResponse { IsSuccess = isSuccess, Message = message };
        }

        private static BaseResponse InvalidUser()
        {
            return Reply(false, "Invalid user.");
        }

        /// <summary>
        /// Gets the user a request comes from (its UserID), or null.
        /// </summary>
        private JObject Caller(JObject req)
        {
            return state.FindUser((int?)req["UserID"] ?? 0);
        }

        /// <summary>
        /// Reads a request field whatever the case of its name.
        /// </summary>
        private static JToken Field(JObject req, string name)
        {
            return req.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Flag(JObject row, string name)
        {
            return (bool?)row[name] ?? false;
        }

        private static AppUser ToAppUser(JObject user)
        {
            return user.ToObject<AppUser>();
        }

        /// <summary>
        /// Gets a user's profile: every stored field but the password and one-time code.
        /// </summary>
        private static JObject Profile(JObject user)
        {
            var profile = (JObject)user.DeepClone();
            profile.Remove("Password");
            profile.Remove("OTP");
            return profile;
        }

        private static JObject WithResult(BaseResponse reply, JToken result)
        {
            JObject json = JObject.FromObject(reply);
            json["Result"] = result;
            return json;
        }

        /// <summary>
        /// Tells whether an app version is older than the minimum ("1.2" &lt; "1.10").
        /// </summary>
        private static bool IsOlder(string version, string minimum)
        {
            Version min;
            if (string.IsNullOrEmpty(minimum) || !Version.TryParse(minimum.Contains(".") ? minimum : minimum + ".0", out min))
            {
                return false;
            }
            Version current;
            string text = version ?? string.Empty;
            return !Version.TryParse(text.Contains(".") ? text : text + ".0", out current) || current < min;
        }

        #endregion

        #region Log-in, password and profile

        private AppLoginResponse AppLogin(JObject req)
        {
            JObject user = state.FindUser((string)req["AppUsername"]);
            if (user == null)
            {
                return new AppLoginResponse { IsSuccess = false, Message = "Invalid Username.", result = new AppUser() };
            }
            if ((string)req["Password"] != (string)user["Password"])
            {
                // While the temporary password of a password reset stands, the app is told so.
                return Flag(user, "IsTempPassword")
                    ? new AppLoginResponse { IsSuccess = false, Message = "Invalid Temp. Password.", result = new AppUser() }
                    : new AppLoginResponse { IsSuccess = false, Message = "Invalid Password." };
            }
            // Blocked and in-active users get the user with its flags, which the app acts on.
            if (Flag(user, "IsBlock"))
            {
                return new AppLoginResponse { IsSuccess = true, Message = "Username is blocked, please contact to administrator.", result = ToAppUser(user) };
            }
            if (!Flag(user, "IsActive"))
            {
                return new AppLoginResponse { IsSuccess = true, Message = "Username is in-active temporary, please contact to administrator.", result = ToAppUser(user) };
            }
            string version = (string)req["Version"];
            string minimum = (string)state.Data["MinimumAppVersion"];
            if (IsOlder(version, minimum))
            {
                return new AppLoginResponse
                {
                    IsSuccess = false,
                    Message = "Your Android App version is " + version + ", please update the app to version " + minimum + " or later.",
                    result = ToAppUser(user)
                };
            }
            user["SessionID"] = Guid.NewGuid().ToString();
            user["LastLoginDate"] = DateTime.Now;
            return new AppLoginResponse { IsSuccess = true, Message = "Login successfully.", result = ToAppUser(user) };
        }

        private ForgotPasswordResponse AppForgotPassword(JObject req)
        {
            JObject user = state.FindUser((string)req["Email"]);
            if (user == null)
            {
                return new ForgotPasswordResponse { IsSuccess = false, Message = "Email address is not registered." };
            }
            string otp = random.Next(100000, 1000000).ToString();
            user["OTP"] = otp;
            Mail(user, "one-time code", otp);
            return new ForgotPasswordResponse { IsSuccess = true, Message = "OTP has been sent to your registered email address.", Result = ToAppUser(user) };
        }

        /// <summary>
        /// Writes what the service would e-mail to a user to the log.
        /// </summary>
        private void Mail(JObject user, string what, string text)
        {
            TextWriter log = Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine("server: " + what + " for " + (string)user["AppUsername"] + ": " + text);
                    log.Flush();
                }
            }
        }

        /// <summary>
        /// Checks the one-time code (OTP, AppUserName, UserID); a right code replaces the password
        /// with a temporary one, e-mailed to the user, until the user changes it.
        /// </summary>
        private ForgotPasswordResponse AppForgotPasswordRecover(JObject req)
        {
            JObject user = state.FindUser((int?)req["UserID"] ?? 0) ?? state.FindUser((string)Field(req, "AppUserName"));
            string otp = (string)Field(req, "OTP");
            if (user == null || user["OTP"] == null || string.IsNullOrEmpty(otp) || otp != (string)user["OTP"])
            {
                return new ForgotPasswordResponse { IsSuccess = false, Message = "Invalid OTP." };
            }
            string password = "T" + random.Next(100000, 1000000);
            user["Password"] = password;
            user["IsTempPassword"] = true;
            user.Remove("OTP");
            Mail(user, "temporary password", password);
            return new ForgotPasswordResponse { IsSuccess = true, Message = "OTP verified, a temporary password has been sent to your registered email address.", Result = ToAppUser(user) };
        }

        private BaseResponse AppChangePassword(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            if ((string)req["OldPassword"] != (string)user["Password"])
            {
                return Reply(false, "Old password is incorrect.");
            }
            string password = (string)req["NewPassword"];
            if (string.IsNullOrEmpty(password))
            {
                return Reply(false, "New password cannot be empty.");
            }
            user["Password"] = password;
            user.Remove("IsTempPassword");
            return Reply(true, "Password changed successfully.");
        }

        private object UpdateCustomerProfile(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            string[] fields = { "CustomerName", "EmailID1", "JewellersName", "Address", "MobileNo1", "MobileNo2", "CityID", "StateID", "OfficeNo1", "OfficeNo2", "SelectedCategory", "IsPr" };
            foreach (string field in fields)
            {
                if (req[field] != null)
                {
                    user[field] = req[field].DeepClone();
                }
            }
            user["UpdatedDate"] = DateTime.Now;
            return WithResult(Reply(true, "Profile updated successfully."), Profile(user));
        }

        private object GetCustomerProfileData(JObject req)
        {
            JObject user = Caller(req);
            return user == null ? (object)InvalidUser() : WithResult(Reply(true, "Success"), Profile(user));
        }

        #endregion

        #region Catalogue

        private static JObject NewUpdateResult()
        {
            var result = new JObject();
            foreach (string name in ServiceState.CatalogueLists.Concat(new[] { "oDeletedRefList", "oCustomerPartyForm", "FavouriteData", "RecentData", "DesignNoList" }))
            {
                result[name] = new JArray();
            }
            result["TotalGPCount"] = 0;
            return result;
        }

        private JArray DeletedRefsAfter(DateTime? since)
        {
            return new JArray(state.Rows("DeletedRefs").Where(x => since == null || ServiceState.Date(x["DeletedDate"]) > since));
        }

        private List<JObject> ProductsChangedAfter(DateTime? since)
        {
            return state.Rows("Products").Where(x => ServiceState.ChangedAfter(x, since)).OrderBy(x => (int?)x["ID"]).ToList();
        }

        /// <summary>
        /// The catalogue rows changed after SyncDate, the references deleted since then, and the
        /// count and design codes of the products changed since then.
        /// </summary>
        private DatabaseUpdateResponse GetDatabaseUpdate(JObject req)
        {
            DateTime? since = ServiceState.Date(req["SyncDate"]);
            JObject result = NewUpdateResult();
            foreach (string name in ServiceState.CatalogueLists)
            {
                JToken rows = state.Catalogue[name];
                if (rows != null)
                {
                    result[name] = new JArray(rows.OfType<JObject>().Where(x => ServiceState.ChangedAfter(x, since)));
                }
            }
            List<JObject> products = ProductsChangedAfter(since);
            result["TotalGPCount"] = products.Count;
            result["DesignNoList"] = new JArray(products.Select(x => (string)x["DesignCode"]).Distinct());
            result["oDeletedRefList"] = DeletedRefsAfter(since);
            return new DatabaseUpdateResponse { IsSuccess = true, Message = "Success", result = result.ToObject<DatabaseUpdateResult>() };
        }

        /// <summary>
        /// The caller's own rows: party forms changed after SyncDate and its favourites.
        /// </summary>
        private object GetDatabaseUpdateApp(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            DateTime? since = ServiceState.Date(req["SyncDate"]);
            int customerID = (int?)user["CustomerID"] ?? 0;
            int userID = (int)user["UserID"];
            JObject result = NewUpdateResult();
            result["oCustomerPartyForm"] = new JArray(state.Rows("CustomerPartyForms").Where(x => (int?)x["CustomerID"] == customerID && ServiceState.ChangedAfter(x, since)));
            result["FavouriteData"] = new JArray(state.Rows("Favourites").Where(x => (int?)x["UserID"] == userID));
            result["oDeletedRefList"] = DeletedRefsAfter(since);
            return new DatabaseUpdateResponse { IsSuccess = true, Message = "Success", result = result.ToObject<DatabaseUpdateResult>() };
        }

        /// <summary>
        /// One page (PageNumber from 1, PageSize rows) of the products changed after SyncDate,
        /// each with IsFavorite set when it is among the caller's favourites.
        /// </summary>
        private AllProductGPListV2Response GetAllProductGPListV2(JObject req)
        {
            List<JObject> products = ProductsChangedAfter(ServiceState.Date(req["SyncDate"]));
            int size = (int?)req["PageSize"] ?? 0;
            int page = Math.Max((int?)req["PageNumber"] ?? 1, 1);
            JObject user = Caller(req);
            HashSet<int> favourites = new HashSet<int>(state.Rows("Favourites").Where(x => user != null && (int?)x["UserID"] == (int)user["UserID"]).Select(x => (int?)x["ProductID"] ?? 0));
            IEnumerable<JObject> rows = (size > 0 ? products.Skip((page - 1) * size).Take(size) : products).Select(x =>
            {
                JObject row = (JObject)x.DeepClone();
                row["IsFavorite"] = favourites.Contains((int?)x["ID"] ?? 0);
                return row;
            });
            return new AllProductGPListV2Response
            {
                IsSuccess = true,
                Message = "Success",
                Result = new AllProductGPListV2Result { OProductFSList = new JArray(rows).ToObject<List<OProductGPList>>() }
            };
        }

        /// <summary>
        /// Keeps the caller's report that it has made a first download, with its time
        /// ("FirstDownloads").
        /// </summary>
        private BaseResponse GetFirsttimeDownloadStatics(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            state.List("FirstDownloads").Add(new JObject { { "UserID", user["UserID"] }, { "Date", DateTime.Now } });
            return new FirstTimeDownloadStaticsResponse { IsSuccess = true, Message = "Success" };
        }

        private BaseResponse DownloadProcessComplete(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            user["DownloadProductCount"] = req["DownloadProductCount"];
            return new DownloadProcessCompleteResponse { IsSuccess = true, Message = "Success" };
        }

        #endregion

        #region Sync, feedback and logs

        /// <summary>
        /// Takes the caller's favourites, cart and failed images, and returns the admin commands
        /// the data file holds for the caller ("AdminCommands").
        /// </summary>
        private object SyncAppData(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            int userID = (int)user["UserID"];
            string favourites = (string)req["FavouriteIDs"];
            if (!string.IsNullOrEmpty(favourites))
            {
                JArray list = state.List("Favourites");
                foreach (JObject old in state.Rows("Favourites").Where(x => (int?)x["UserID"] == userID))
                {
                    list.Remove(old);
                }
                foreach (string id in favourites.Split(',').Where(x => x.Trim().Length > 0))
                {
                    list.Add(new JObject { { "UserID", userID }, { "ProductID", int.Parse(id) }, { "ProductType", 0 }, { "ID", list.Count + 1 }, { "IsActive", true }, { "CreatedDate", DateTime.Now } });
                }
            }
            user["Cart"] = req["cartItems"] ?? new JArray();
            user["FailedImages"] = req["failedImages"] ?? new JArray();
            JObject command = state.Rows("AdminCommands").FirstOrDefault(x => (int?)x["UserID"] == userID);
            return new SyncDataResponse { IsSuccess = true, Message = "Success", Result = command == null ? new SyncDataResult() : command.ToObject<SyncDataResult>() };
        }

        /// <summary>
        /// Clears each admin command the app reports done.
        /// </summary>
        private BaseResponse SyncAppDataAdminComplete(JObject req)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            JObject command = state.Rows("AdminCommands").FirstOrDefault(x => (int?)x["UserID"] == (int)user["UserID"]);
            if (command != null)
            {
                string[,] done =
                {
                    { "IsAppDataResetComplete", "IsAppDataReset" }, { "IsProductResetComplete", "IsProductReset" },
                    { "IsStockOrderDataResetComplete", "IsStockOrderDataReset" }, { "SendProductDataComplete", "SendProductData" },
                    { "CloseAppAutoComplete", "CloseAppAuto" }, { "SendFileDataComplete", "SendAppLogFile" },
                    { "DeletedOfflineOrderComplete", "DeletedOfflineOrder" }
                };
                for (int i = 0; i < done.GetLength(0); i++)
                {
                    if (Flag(req, done[i, 0]))
                    {
                        command[done[i, 1]] = command[done[i, 1]] != null && command[done[i, 1]].Type == JTokenType.String ? (JToken)string.Empty : false;
                    }
                }
            }
            return Reply(true, "Success");
        }

        private BaseResponse StoreOnUser(JObject req, string field)
        {
            JObject user = Caller(req);
            if (user == null)
            {
                return InvalidUser();
            }
            user[field] = req[field];
            return Reply(true, "Success");
        }

        private BaseResponse SendFeedback(JObject req)
        {
            var feedback = new JObject { { "UserID", req["UserID"] }, { "Date", DateTime.Now } };
            foreach (string field in new[] { "Name", "CompanyName", "City", "ContactNo", "Email", "Comment" })
            {
                feedback[field] = req[field];
            }
            state.List("Feedback").Add(feedback);
            return Reply(true, "Thank you for your feedback.");
        }

        private BaseResponse AppLoginUserLog(JObject req)
        {
            var entry = new JObject { { "Date", DateTime.Now } };
            foreach (string field in new[] { "UserID", "ImageCount", "ProductCount", "IsMobileDevice", "Version" })
            {
                entry[field] = req[field];
            }
            state.List("UserLogs").Add(entry);
            return Reply(true, "Success");
        }

        #endregion
    }
}
