// Stand-in for the app's backend: the API paths the client's request classes post to, each answered from the request and the state kept in memory (and in a folder, if given).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
	public class Backend
	{
		// res codes: "0" success; the client knows -200001 (account exists), -200010 (wrong password), -200018 (forgot
		// password: no such member) and -200100 (not logged in: missing or wrong token). The others are this stand-in's own.
		const string OK = "0";
		const string MISSING_FIELD = "-100001";
		const string ACCOUNT_EXISTS = "-200001";
		const string WRONG_PASSWORD = "-200010";
		const string NO_ACCOUNT = "-200011";
		const string WRONG_SIGNUP_PATH = "-200012";
		const string NOT_GUEST = "-200013";
		const string BAD_SIGNUP_PATH = "-200014";
		const string NO_MEMBER_MAIL = "-200018";
		const string NOT_LOGGED_IN = "-200100";
		const string NO_PROFILE = "-200201";
		const string PROFILE_LIMIT = "-200202";
		const string LAST_PROFILE = "-200203";
		const string BAD_BIRTHDAY = "-200204";
		const string NOT_PNG = "-200205";
		const string NO_PRODUCT = "-300001";
		const string WRONG_PAY_METHOD = "-300002";
		const string NOT_ENOUGH_POINTS = "-300003";
		const string NO_RECEIPT = "-300004";
		const string RECEIPT_NOT_VERIFIED = "-300005";
		const string NO_COUPON = "-400001";
		const string COUPON_EXPIRED = "-400002";
		const string COUPON_USED = "-400003";
		const string NOT_ALLOWED = "-400004";
		const string BAD_LOG = "-500001";
		const string NO_QUEST = "-600001";

		const string APP_ID = "1000000001";
		static readonly string[] SignupPaths = { "slp", "google", "facebook" };
		static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		delegate JsonObject Handler(FormData form, string host);

		readonly ServerData data;
		readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>();
		readonly Dictionary<string, Account> accountsById = new Dictionary<string, Account>();
		readonly Dictionary<string, Account> accountsByEmail = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		int nextAccountId = 100001;
		int nextProfileId = 500001;
		/// <summary>Where the state is kept between runs (null: in memory only), and its JSON as last saved.</summary>
		readonly string stateFolder;
		string savedState;

		public Backend(ServerData data, string stateFolder)
		{
			this.data = data;
			this.stateFolder = stateFolder;
			if (stateFolder != null)
				LoadState();

			handlers["sen/app/ver"] = VersionCheck;
			handlers["slp.user.account.chk.signup.path"] = SignupPathCheck;
			handlers["slp.user.account.create"] = AccountCreate;
			handlers["slp.user.account.login"] = AccountLogin;
			handlers["slp.user.account.new.email.pwd"] = GuestJoin;
			handlers["slp.user.account.forgot.password"] = ForgotPassword;
			handlers["slp.user.login.account.password.change"] = PasswordChange;
			handlers["slp.user.account.secession"] = Secession;
			handlers["slp.user.account.get.info"] = AccountInfo;
			handlers["slp.user.account.profile.add"] = ProfileAdd;
			handlers["slp.user.account.profile.edit"] = ProfileEdit;
			handlers["slp.user.account.profile.delete"] = ProfileDelete;
			handlers["slp.user.account.profile.img.upload"] = ProfileImageUpload;
			handlers["slp.user.get.my.point"] = PointInfo;
			handlers["sen/episode/permlistNew"] = Permission;
			handlers["slp.get.buy.history"] = BuyHistory;
			handlers["sen/buy/buyProduct"] = BuyProduct;
			handlers["sen/episode/episodePlayHistory"] = PlayHistory;
			handlers["sen/action/log"] = ActionLog;
			handlers["sen/action/episodeBulkStore"] = ActionLogBulkStore;
			handlers["sen/quest/questRequestList"] = QuestList;
			handlers["sen/quest/questRequest"] = QuestComplete;
			handlers["skw/report/english/usagestatistics/range"] = StatisticsRange;
			handlers["skw/report/english/episode/play/rank"] = StatisticsRank;
			handlers["skw/report/english/episodeClearList"] = EpisodeClearList;
			handlers["slp.coupon.myCouponList"] = MyCouponList;
			handlers["slp.coupon.use"] = CouponUse;
			handlers["slp.coupon.myCouponRegi"] = CouponRegister;
			handlers["slp.coupon.list"] = CouponList;
			handlers["slp.coupon.myCouponUseHistory"] = CouponUseHistory;
			handlers["slp.coupon.create"] = CouponCreate;
		}

		public bool Knows(string path)
		{
			return handlers.ContainsKey(path);
		}

		public string Handle(string path, FormData form, string host)
		{
			JsonObject reply = handlers[path](form, host);
			if (stateFolder != null)
				SaveState();
			return reply.ToJsonString(JsonOptions);
		}

		void LoadState()
		{
			State s = State.Load(stateFolder);
			if (s == null)
				return;
			nextAccountId = s.nextAccountId;
			nextProfileId = s.nextProfileId;
			foreach (Account a in s.accounts)
			{
				accountsById[a.id] = a;
				// An e-mail names its active account; of seceded ones only, the latest.
				Account other;
				if (!accountsByEmail.TryGetValue(a.email, out other) || other.seceded)
					accountsByEmail[a.email] = a;
			}
			savedState = StateNow().ToJson();
		}

		State StateNow()
		{
			return new State { nextAccountId = nextAccountId, nextProfileId = nextProfileId, accounts = new List<Account>(accountsById.Values) };
		}

		/// <summary>Saves the state when the request changed it.</summary>
		void SaveState()
		{
			State s = StateNow();
			string json = s.ToJson();
			if (json == savedState)
				return;
			s.Save(stateFolder, json);
			savedState = json;
		}

		public static string ResOf(string json)
		{
			try { return (string)JsonNode.Parse(json)["res"]; }
			catch (Exception) { return "?"; }
		}

		#region helpers

		static JsonObject Res(string res)
		{
			return new JsonObject { ["res"] = res };
		}

		static string Time(DateTime t)
		{
			return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		static string Date(DateTime t)
		{
			return t.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		static string NewToken()
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
		}

		static bool ParseTime(string text, out DateTime t)
		{
			return DateTime.TryParseExact(text.Trim(), new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-M-d H:m:s", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
		}

		static bool ParseNumber(string text, out double n)
		{
			return double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out n) && n >= 0;
		}

		/// <summary>The account whose id and token the request sends (access_token or account_access_token), else null.</summary>
		Account Authorized(FormData form)
		{
			string token = form.Has("access_token") ? form["access_token"] : form["account_access_token"];
			Account account;
			if (token.Length == 0 || !accountsById.TryGetValue(form["account_id"], out account))
				return null;
			if (account.seceded || account.token.Length == 0 || account.token != token)
				return null;
			return account;
		}

		Account ActiveByEmail(string email)
		{
			Account a;
			return accountsByEmail.TryGetValue(email, out a) && !a.seceded ? a : null;
		}

		Profile NewProfile(string name, string birthday, string gender)
		{
			return new Profile { id = (nextProfileId++).ToString(CultureInfo.InvariantCulture), name = name, birthday = birthday, gender = gender };
		}

		/// <summary>A birthday as the client sends it (YYYY-MM-DD), written back in that form; null if it is none.</summary>
		static string Birthday(string text)
		{
			DateTime d = ServerData.Day(text.Trim(), DateTime.MinValue);
			return d == DateTime.MinValue ? null : Date(d);
		}

		static string ImageUrl(Account account, Profile p, string host)
		{
			if (p.image == null)
				return "";
			return host + "/profile_img/" + account.id + "/" + p.id + "_" + p.imageVersion + ".png";
		}

		JsonObject ProfileJson(Account account, Profile p, string host)
		{
			string url = ImageUrl(account, p, host);
			return new JsonObject
			{
				["pf_id"] = p.id,
				["name"] = p.name,
				["birthday"] = p.birthday,
				["gender"] = p.gender,
				["img_url"] = url,
				["img_th_url"] = url,
				["hidden"] = p.hidden,
				["limit_time"] = p.limitTime
			};
		}

		/// <summary>The PNG kept for "profile_img/&lt;account&gt;/&lt;profile&gt;_&lt;version&gt;.png", the address the upload answered.</summary>
		public bool TryGetProfileImage(string path, out byte[] content)
		{
			content = null;
			string[] parts = path.Split('/');
			if (parts.Length != 3 || parts[0] != "profile_img" || !parts[2].EndsWith(".png", StringComparison.Ordinal))
				return false;
			Account account;
			if (!accountsById.TryGetValue(parts[1], out account))
				return false;
			string file = parts[2].Substring(0, parts[2].Length - 4);
			foreach (Profile p in account.profiles)
				if (p.image != null && file == p.id + "_" + p.imageVersion)
				{
					content = p.image;
					return true;
				}
			return false;
		}

		static Purchase PurchaseOf(Product product, string payMethod, string price, string receipt, DateTime now)
		{
			bool episodes = product.episodes.Length > 0;
			return new Purchase
			{
				productId = product.id,
				payMethod = payMethod,
				price = price,
				receipt = receipt,
				regDate = now,
				goodsType = episodes ? "episode" : "level",
				goods = episodes ? product.episodes : product.levels,
				period = product.period,
				periodType = product.periodType,
				usingUnit = product.usingUnit
			};
		}

		#endregion

		#region app and accounts

		JsonObject VersionCheck(FormData form, string host)
		{
			JsonObject r = Res(OK);
			r["latest_ver"] = data.latestVersion;
			r["summit"] = data.summit;
			r["cur_force_update"] = data.forceUpdate;
			r["update_url"] = data.updateUrl;
			r["cs_email"] = data.csEmail;
			r["local_date"] = Time(DateTime.Now);
			return r;
		}

		JsonObject SignupPathCheck(FormData form, string host)
		{
			string email = form["email"].Trim();
			if (email.Length == 0)
				return Res(MISSING_FIELD);
			Account a;
			accountsByEmail.TryGetValue(email, out a);
			JsonObject r = Res(OK);
			r["signup_path"] = a == null ? "" : a.signupPath;
			r["secession"] = a != null && a.seceded ? "y" : "n";
			return r;
		}

		JsonObject AccountCreate(FormData form, string host)
		{
			string email = form["email"].Trim();
			string password = form["password"];
			string path = form["signup_path"];
			if (email.Length == 0 || password.Length == 0)
				return Res(MISSING_FIELD);
			if (Array.IndexOf(SignupPaths, path) < 0)
				return Res(BAD_SIGNUP_PATH);
			if (ActiveByEmail(email) != null)
				return Res(ACCOUNT_EXISTS);

			Account a = new Account
			{
				id = (nextAccountId++).ToString(CultureInfo.InvariantCulture),
				email = email,
				password = password,
				signupPath = path,
				country = form["country"],
				token = NewToken(),
				points = data.joinPoint
			};
			a.profiles.Add(NewProfile(data.defaultProfileName, data.defaultProfileBirthday, data.defaultProfileGender));
			accountsById[a.id] = a;
			accountsByEmail[email] = a;

			JsonObject r = Res(OK);
			r["account_id"] = a.id;
			r["access_token"] = a.token;
			return r;
		}

		JsonObject AccountLogin(FormData form, string host)
		{
			Account a = ActiveByEmail(form["email"].Trim());
			if (a == null)
				return Res(NO_ACCOUNT);
			if (a.signupPath != form["signup_path"])
				return Res(WRONG_SIGNUP_PATH);
			if (a.password != form["password"])
				return Res(WRONG_PASSWORD);
			a.token = NewToken();

			JsonObject r = Res(OK);
			r["account_id"] = a.id;
			r["access_token"] = a.token;
			r["is_allow_app"] = "y";
			r["email"] = a.email;
			r["signUpPath"] = a.signupPath;
			return r;
		}

		/// <summary>Turns the guest account (account_id) into a member with the e-mail and password sent; its profiles, points and purchases stay.</summary>
		JsonObject GuestJoin(FormData form, string host)
		{
			JsonObject r = GuestJoinResult(form);
			r["account_id"] = form["account_id"];
			return r;
		}

		JsonObject GuestJoinResult(FormData form)
		{
			Account a;
			if (!accountsById.TryGetValue(form["account_id"], out a) || a.seceded)
				return Res(NO_ACCOUNT);
			if (!a.IsGuest)
				return Res(NOT_GUEST);
			string email = form["email"].Trim();
			string password = form["password"];
			string path = form["signup_path"];
			if (email.Length == 0 || password.Length == 0)
				return Res(MISSING_FIELD);
			if (Array.IndexOf(SignupPaths, path) < 0)
				return Res(BAD_SIGNUP_PATH);
			if (ActiveByEmail(email) != null)
				return Res(ACCOUNT_EXISTS);

			accountsByEmail.Remove(a.email);
			a.email = email;
			a.password = password;
			a.signupPath = path;
			accountsByEmail[email] = a;
			return Res(OK);
		}

		/// <summary>A member signed up by e-mail gets a reset mail; this stand-in sends no mail and only logs it.</summary>
		JsonObject ForgotPassword(FormData form, string host)
		{
			Account a = ActiveByEmail(form["email"].Trim());
			if (a == null || a.IsGuest || a.signupPath != "slp")
				return Res(NO_MEMBER_MAIL);
			Console.WriteLine("forgot password: a reset mail would go to " + a.email + " (no mail is sent)");
			return Res(OK);
		}

		JsonObject PasswordChange(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			if (a.password != form["cur_password"])
				return Res(WRONG_PASSWORD);
			if (form["password"].Length == 0)
				return Res(MISSING_FIELD);
			a.password = form["password"];
			return Res(OK);
		}

		JsonObject Secession(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			a.seceded = true;
			a.token = "";
			return Res(OK);
		}

		JsonObject AccountInfo(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			JsonArray list = new JsonArray();
			foreach (Profile p in a.profiles)
				list.Add(ProfileJson(a, p, host));

			JsonObject r = Res(OK);
			r["email"] = a.email;
			r["account_id"] = a.id;
			r["access_token"] = a.token;
			r["is_allow_app"] = "y";
			r["country"] = a.country;
			r["cur_pf_id"] = a.profiles.Count > 0 ? a.profiles[0].id : "";
			r["star"] = "0";
			r["login_type"] = a.signupPath;
			r["pf_list"] = list;
			return r;
		}

		#endregion

		#region profiles

		/// <summary>The client splits "birthday" of this reply into three parts whatever res says, so every answer carries one.</summary>
		JsonObject ProfileAdd(FormData form, string host)
		{
			JsonObject r = ProfileAddResult(form, host);
			if (!r.ContainsKey("birthday"))
				r["birthday"] = Birthday(form["pf_birthday"]) ?? "0000-00-00";
			return r;
		}

		JsonObject ProfileAddResult(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			string name = form["pf_name"].Trim();
			string birthday = Birthday(form["pf_birthday"]);
			if (name.Length == 0)
				return Res(MISSING_FIELD);
			if (birthday == null)
				return Res(BAD_BIRTHDAY);
			if (a.profiles.Count >= data.maxProfiles)
				return Res(PROFILE_LIMIT);

			Profile p = NewProfile(name, birthday, form["pf_gender"]);
			if (form["pf_limit_time"].Length > 0)
				p.limitTime = form["pf_limit_time"];
			a.profiles.Add(p);
			JsonObject r = ProfileJson(a, p, host);
			r["res"] = OK;
			return r;
		}

		JsonObject ProfileEdit(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			Profile p = a.FindProfile(form["pf_id"]);
			if (p == null)
				return Res(NO_PROFILE);
			string name = form["name"].Trim();
			string birthday = Birthday(form["birthday"]);
			if (name.Length == 0)
				return Res(MISSING_FIELD);
			if (birthday == null)
				return Res(BAD_BIRTHDAY);

			p.name = name;
			p.birthday = birthday;
			p.gender = form["gender"];
			if (form["limit_time"].Length > 0)
				p.limitTime = form["limit_time"];
			JsonObject r = ProfileJson(a, p, host);
			r["res"] = OK;
			return r;
		}

		JsonObject ProfileDelete(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			Profile p = a.FindProfile(form["pf_id"]);
			if (p == null)
				return Res(NO_PROFILE);
			if (a.profiles.Count == 1)
				return Res(LAST_PROFILE);
			a.profiles.Remove(p);
			JsonObject r = Res(OK);
			r["pf_id"] = p.id;
			return r;
		}

		static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

		JsonObject ProfileImageUpload(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			Profile p = a.FindProfile(form["pf_id"]);
			if (p == null)
				return Res(NO_PROFILE);
			byte[] png = form.File("uploadfile");
			if (png == null || png.Length < PngSignature.Length)
				return Res(NOT_PNG);
			for (int i = 0; i < PngSignature.Length; i++)
				if (png[i] != PngSignature[i])
					return Res(NOT_PNG);

			p.image = png;
			p.imageVersion++;
			string url = ImageUrl(a, p, host);
			JsonObject r = Res(OK);
			r["pf_id"] = p.id;
			r["img_url"] = url;
			r["img_th_url"] = url;
			return r;
		}

		#endregion

		#region points, permissions, purchases

		JsonObject PointInfo(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			JsonObject r = Res(OK);
			r["account_id"] = a.id;
			r["MSG"] = "";
			r["POINT"] = a.points;
			return r;
		}

		/// <summary>Every episode of the content: free ones (service XML) and those an active purchase opens are available, the rest not.</summary>
		JsonObject Permission(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			DateTime now = DateTime.Now;

			JsonArray levels = new JsonArray();
			foreach (ServerData.Level level in data.levels)
			{
				DateTime levelBegin, levelEnd;
				bool levelPass = PassSpan(a, level.id, null, now, out levelBegin, out levelEnd);
				int levelTotal = 0, levelAvailable = 0;
				JsonArray steps = new JsonArray();
				foreach (ServerData.Step step in level.steps)
				{
					int total = 0, available = 0;
					JsonArray episodes = new JsonArray();
					foreach (ServerData.Episode ep in step.episodes)
					{
						bool free = data.freeEpisodes.Contains(ep.id);
						DateTime begin, end;
						bool bought = PassSpan(a, level.id, ep.id, now, out begin, out end);
						bool open = free || bought;
						total++;
						if (open)
							available++;
						episodes.Add(new JsonObject
						{
							["level_id"] = level.id,
							["step_id"] = step.id,
							["episode_id"] = ep.id,
							["use"] = level.inService ? "y" : "n",
							["type"] = free ? "free" : "paid",
							["begin_datetime"] = bought ? Time(begin) : "",
							["end_datetime"] = bought ? Time(end) : "",
							["available"] = open ? "y" : "n"
						});
					}
					levelTotal += total;
					levelAvailable += available;
					steps.Add(new JsonObject
					{
						["step_id"] = step.id,
						["total_episodeCount"] = total,
						["available_episodeCount"] = available,
						["begin_datetime"] = levelPass ? Time(levelBegin) : "",
						["end_datetime"] = levelPass ? Time(levelEnd) : "",
						["episode"] = episodes
					});
				}
				levels.Add(new JsonObject
				{
					["level_id"] = level.id,
					["total_episodeCount"] = levelTotal,
					["available_episodeCount"] = levelAvailable,
					["begin_datetime"] = levelPass ? Time(levelBegin) : "",
					["end_datetime"] = levelPass ? Time(levelEnd) : "",
					["step"] = steps
				});
			}

			JsonObject r = Res(OK);
			r["local_date"] = Time(now);
			r["level"] = levels;
			return r;
		}

		/// <summary>
		/// Whether an active purchase opens the episode (episodeId given: level or episode goods) or the whole level (episodeId null:
		/// level goods only), with the earliest start and latest end of those purchases.
		/// </summary>
		static bool PassSpan(Account a, string levelId, string episodeId, DateTime now, out DateTime begin, out DateTime end)
		{
			begin = DateTime.MaxValue;
			end = DateTime.MinValue;
			bool any = false;
			foreach (Purchase p in a.purchases)
			{
				if (!p.IsActive(now))
					continue;
				bool opens = episodeId == null ? p.goodsType == "level" && p.Opens(levelId, null) : p.Opens(levelId, episodeId);
				if (!opens)
					continue;
				any = true;
				if (p.regDate < begin) begin = p.regDate;
				if (p.End > end) end = p.End;
			}
			return any;
		}

		JsonObject BuyHistory(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			JsonArray list = new JsonArray();
			foreach (Purchase p in a.purchases)
				list.Add(new JsonObject
				{
					["app_id"] = APP_ID,
					["product_id"] = p.productId,
					["pay_method"] = p.payMethod,
					["price"] = p.price,
					["receipt"] = p.receipt,
					["reg_date"] = Time(p.regDate),
					["goods_type"] = p.goodsType,
					["goods"] = string.Join(",", p.goods),
					["period"] = p.period,
					["period_type"] = p.periodType,
					["using_unit"] = p.usingUnit,
					["api_ver_info"] = "1"
				});
			JsonObject r = Res(OK);
			r["buy_list"] = list;
			return r;
		}

		/// <summary>
		/// POINT: pays the product's point price from the account's points. CASH: needs a store receipt, which would have to be
		/// verified with the store; this stand-in can reach no store, so no receipt is ever accepted.
		/// </summary>
		JsonObject BuyProduct(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			DateTime now = DateTime.Now;
			Product product = data.FindProduct(form["product_id"]);
			if (product == null || !product.Sold(now))
				return Res(NO_PRODUCT);
			string payMethod = form["pay_method"];
			if (!product.Accepts(payMethod))
				return Res(WRONG_PAY_METHOD);

			if (payMethod == "POINT")
			{
				int cost = product.point;
				if (cost <= 0)
				{
					Product single = data.FindProduct("pass_1day_episode");
					cost = single != null && single.point > 0 ? single.point : data.singleEpisodePoint;
				}
				if (cost <= 0 || a.points < cost)
					return Res(NOT_ENOUGH_POINTS);
				a.points -= cost;
				a.purchases.Add(PurchaseOf(product, "POINT", cost.ToString(CultureInfo.InvariantCulture), "none", now));
				JsonObject r = Res(OK);
				r["ACCOUNT_ID"] = a.id;
				r["MSG"] = "ACCOUNT_POINT:" + a.points;
				return r;
			}
			if (payMethod == "CASH")
			{
				string receipt = form["reciept"].Trim();
				if (receipt.Length == 0 || receipt == "none")
					return Res(NO_RECEIPT);
				Console.WriteLine("buyProduct: receipt for " + product.id + " not verified (no store to verify it with)");
				return Res(RECEIPT_NOT_VERIFIED);
			}
			return Res(WRONG_PAY_METHOD);
		}

		#endregion

		#region play logs, history and reports

		/// <summary>The account (by token) and its profile named by the field, or the res to answer.</summary>
		string AuthorizedProfile(FormData form, string field, out Account account, out Profile profile)
		{
			profile = null;
			account = Authorized(form);
			if (account == null)
				return NOT_LOGGED_IN;
			profile = account.FindProfile(form[field]);
			return profile == null ? NO_PROFILE : OK;
		}

		JsonObject ActionLog(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);
			string epId = form["ep_id"].Trim();
			if (epId.Length == 0)
				return Res(MISSING_FIELD);
			DateTime now = DateTime.Now;

			switch (form["action_type"])
			{
			case "ep_start":
				p.started[epId] = now;
				return Res(OK);
			case "ep_end":
				double minutes;
				if (!ParseNumber(form["p_time"], out minutes))
					return Res(BAD_LOG);
				DateTime begin;
				if (!p.started.TryGetValue(epId, out begin))
					begin = now.AddMinutes(-minutes);
				p.started.Remove(epId);
				p.plays.Add(new PlayRecord { episodeId = epId, begin = begin, end = now, seconds = minutes * 60 });
				return Res(OK);
			}
			return Res(BAD_LOG);
		}

		/// <summary>episode_record = {"playHistory":[{EPISODE_ID, BEGIN_DATETIME, END_DATETIME, PLAY_TIME (seconds)}]}, all stored or none.</summary>
		JsonObject ActionLogBulkStore(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);

			List<PlayRecord> records = new List<PlayRecord>();
			try
			{
				JsonArray list = JsonNode.Parse(form["episode_record"])["playHistory"].AsArray();
				foreach (JsonNode item in list)
				{
					PlayRecord record = new PlayRecord { episodeId = Text(item["EPISODE_ID"]).Trim() };
					if (record.episodeId.Length == 0
						|| !ParseTime(Text(item["BEGIN_DATETIME"]), out record.begin)
						|| !ParseTime(Text(item["END_DATETIME"]), out record.end)
						|| !ParseNumber(Text(item["PLAY_TIME"]), out record.seconds))
						return Res(BAD_LOG);
					records.Add(record);
				}
			}
			catch (Exception)
			{
				return Res(BAD_LOG);
			}
			p.plays.AddRange(records);
			return Res(OK);
		}

		static string Text(JsonNode node)
		{
			if (node == null)
				return "";
			JsonValue v = node as JsonValue;
			string s;
			if (v != null && v.TryGetValue(out s))
				return s;
			return node.ToJsonString();
		}

		string LevelOf(string episodeId)
		{
			ServerData.Episode ep = data.FindEpisode(episodeId);
			return ep == null ? "" : ep.levelId;
		}

		JsonObject PlayHistory(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);

			List<string> order = new List<string>();
			Dictionary<string, List<PlayRecord>> byEpisode = new Dictionary<string, List<PlayRecord>>();
			foreach (PlayRecord record in p.plays)
			{
				if (!byEpisode.ContainsKey(record.episodeId))
				{
					byEpisode[record.episodeId] = new List<PlayRecord>();
					order.Add(record.episodeId);
				}
				byEpisode[record.episodeId].Add(record);
			}
			JsonArray list = new JsonArray();
			foreach (string epId in order)
			{
				DateTime first = DateTime.MaxValue, last = DateTime.MinValue;
				foreach (PlayRecord record in byEpisode[epId])
				{
					if (record.begin < first) first = record.begin;
					if (record.end > last) last = record.end;
				}
				list.Add(new JsonObject
				{
					["level_id"] = LevelOf(epId),
					["episode_id"] = epId,
					["play_count"] = byEpisode[epId].Count.ToString(CultureInfo.InvariantCulture),
					["begin_datetime"] = Time(first),
					["end_datetime"] = Time(last),
					["got_point"] = "0"
				});
			}
			JsonObject r = Res(OK);
			r["play_history"] = list;
			return r;
		}

		/// <summary>The latest finished play of each episode, newest first.</summary>
		JsonObject EpisodeClearList(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);

			Dictionary<string, DateTime> latest = new Dictionary<string, DateTime>();
			foreach (PlayRecord record in p.plays)
			{
				DateTime t;
				if (!latest.TryGetValue(record.episodeId, out t) || record.end > t)
					latest[record.episodeId] = record.end;
			}
			List<KeyValuePair<string, DateTime>> sorted = new List<KeyValuePair<string, DateTime>>(latest);
			sorted.Sort((x, y) => y.Value.CompareTo(x.Value));
			JsonArray list = new JsonArray();
			foreach (KeyValuePair<string, DateTime> e in sorted)
				list.Add(new JsonObject { ["episodeID"] = e.Key, ["endDateTime"] = Time(e.Value) });
			JsonObject r = Res(OK);
			r["episodeClearList"] = list;
			return r;
		}

		/// <summary>start_date and end_date (Y-M-D) as a day range; false when they are not dates.</summary>
		static bool DayRange(FormData form, out DateTime first, out DateTime last)
		{
			first = ServerData.Day(form["start_date"].Trim(), DateTime.MinValue);
			last = ServerData.Day(form["end_date"].Trim(), DateTime.MinValue);
			return first != DateTime.MinValue && last != DateTime.MinValue && first <= last;
		}

		static List<PlayRecord> PlaysIn(Profile p, DateTime first, DateTime last)
		{
			List<PlayRecord> list = new List<PlayRecord>();
			foreach (PlayRecord record in p.plays)
				if (record.end.Date >= first && record.end.Date <= last)
					list.Add(record);
			return list;
		}

		static string OneDecimal(double n)
		{
			return Math.Round(n, 1).ToString("0.#", CultureInfo.InvariantCulture);
		}

		static string Minutes(double seconds)
		{
			return ((int)Math.Round(seconds / 60)).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Over the days of the range: the profile's play minutes and plays per day, the same averaged over every profile that played
		/// in the range, and per day with plays its minutes and play count.
		/// </summary>
		JsonObject StatisticsRange(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);
			DateTime first, last;
			if (!DayRange(form, out first, out last))
				return Res(MISSING_FIELD);
			int days = (last - first).Days + 1;

			List<PlayRecord> mine = PlaysIn(p, first, last);
			double mySeconds = 0;
			SortedDictionary<DateTime, double[]> perDay = new SortedDictionary<DateTime, double[]>();
			foreach (PlayRecord record in mine)
			{
				mySeconds += record.seconds;
				double[] day;
				if (!perDay.TryGetValue(record.end.Date, out day))
					perDay[record.end.Date] = day = new double[2];
				day[0] += record.seconds;
				day[1] += 1;
			}

			double allSeconds = 0, allPlays = 0;
			int players = 0;
			foreach (Account other in accountsById.Values)
			{
				if (other.seceded)
					continue;
				foreach (Profile op in other.profiles)
				{
					List<PlayRecord> plays = PlaysIn(op, first, last);
					if (plays.Count == 0)
						continue;
					players++;
					foreach (PlayRecord record in plays)
						allSeconds += record.seconds;
					allPlays += plays.Count;
				}
			}

			JsonArray records = new JsonArray();
			foreach (KeyValuePair<DateTime, double[]> day in perDay)
				records.Add(new JsonObject
				{
					["date"] = Date(day.Key),
					["running_time_avg"] = Minutes(day.Value[0]),
					["play_count"] = ((int)day.Value[1]).ToString(CultureInfo.InvariantCulture)
				});

			JsonObject r = Res(OK);
			r["myTotal_episodeRunningTimeAvg"] = Minutes(mySeconds / days);
			r["total_episodeRunningTimeAvg"] = players == 0 ? "0" : Minutes(allSeconds / players / days);
			r["myTotal_episodePlayCount"] = OneDecimal((double)mine.Count / days);
			r["total_episodePlayCount"] = players == 0 ? "0" : OneDecimal(allPlays / players / days);
			r["myPlayRecord"] = records;
			return r;
		}

		/// <summary>The profile's episodes of the range by play count (then latest play), songs (content data) apart.</summary>
		JsonObject StatisticsRank(FormData form, string host)
		{
			Account a;
			Profile p;
			string res = AuthorizedProfile(form, "pf_id", out a, out p);
			if (res != OK)
				return Res(res);
			DateTime first, last;
			if (!DayRange(form, out first, out last))
				return Res(MISSING_FIELD);

			Dictionary<string, int> counts = new Dictionary<string, int>();
			Dictionary<string, DateTime> latest = new Dictionary<string, DateTime>();
			foreach (PlayRecord record in PlaysIn(p, first, last))
			{
				int c;
				counts.TryGetValue(record.episodeId, out c);
				counts[record.episodeId] = c + 1;
				DateTime t;
				if (!latest.TryGetValue(record.episodeId, out t) || record.end > t)
					latest[record.episodeId] = record.end;
			}
			List<string> ids = new List<string>(counts.Keys);
			ids.Sort((x, y) => counts[x] != counts[y] ? counts[y].CompareTo(counts[x]) : latest[y].CompareTo(latest[x]));

			JsonArray episodes = new JsonArray();
			JsonArray songs = new JsonArray();
			foreach (string id in ids)
			{
				ServerData.Episode ep = data.FindEpisode(id);
				JsonObject item = new JsonObject { ["episode_id"] = id, ["play_count"] = counts[id].ToString(CultureInfo.InvariantCulture) };
				if (ep != null && ep.song)
					songs.Add(item);
				else
					episodes.Add(item);
			}
			JsonObject r = Res(OK);
			r["myPlayRankEpisode"] = episodes;
			r["myPlayRankSong"] = songs;
			return r;
		}

		#endregion

		#region quests

		List<ServerData.Quest> CheckinQuests()
		{
			List<ServerData.Quest> list = new List<ServerData.Quest>();
			foreach (ServerData.Quest q in data.quests)
				if (q.repeat == "checkin")
					list.Add(q);
			return list;
		}

		/// <summary>Today's check-in quest: the next of the round, once a day; after the last one a new round starts the next day.</summary>
		string TodayCheckin(Account a, DateTime now)
		{
			if (a.lastCheckin.Date >= now.Date)
				return null;
			List<ServerData.Quest> checkins = CheckinQuests();
			if (checkins.Count == 0)
				return null;
			int done = a.checkinDone.Count >= checkins.Count ? 0 : a.checkinDone.Count;
			return checkins[done].id;
		}

		bool IsAvailable(Account a, ServerData.Quest q, DateTime now)
		{
			DateTime t;
			switch (q.repeat)
			{
			case "daily":
				return !a.questDone.TryGetValue(q.id, out t) || t.Date < now.Date;
			case "checkin":
				return TodayCheckin(a, now) == q.id;
			default:
				return !a.questDone.ContainsKey(q.id);
			}
		}

		JsonObject QuestList(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			DateTime now = DateTime.Now;
			JsonArray list = new JsonArray();
			foreach (ServerData.Quest q in data.quests)
				list.Add(new JsonObject { ["questID"] = q.id, ["available"] = IsAvailable(a, q, now) ? "able" : "disable" });
			JsonObject r = Res(OK);
			r["QUEST_LIST"] = list;
			return r;
		}

		/// <summary>An available quest is done and rewarded (CODE "0"): points added, or its episode opened for a day; else CODE "1".</summary>
		JsonObject QuestComplete(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			ServerData.Quest q = data.FindQuest(form["quest_id"]);
			if (q == null)
				return Res(NO_QUEST);
			DateTime now = DateTime.Now;

			string code = "1";
			if (IsAvailable(a, q, now))
			{
				code = "0";
				if (q.repeat == "checkin")
				{
					if (a.checkinDone.Count >= CheckinQuests().Count)
						a.checkinDone.Clear();
					a.checkinDone.Add(q.id);
					a.lastCheckin = now;
				}
				else
					a.questDone[q.id] = now;

				a.points += q.point;
				if (q.episode.Length > 0)
					a.purchases.Add(new Purchase
					{
						productId = "quest_reward_" + q.episode,
						payMethod = "QUEST",
						price = "0",
						receipt = q.id,
						regDate = now,
						goodsType = "episode",
						goods = new[] { q.episode },
						period = 1,
						periodType = "episode",
						usingUnit = "day"
					});
			}
			JsonObject r = Res(OK);
			r["QUEST_ID"] = q.id;
			r["ACCOUNT_POINT"] = a.points;
			r["CODE"] = code;
			return r;
		}

		#endregion

		#region coupons

		static string CouponCode(string text)
		{
			return text.Replace("-", "").Replace(" ", "").Trim().ToUpperInvariant();
		}

		static bool CouponValid(ServerData.Coupon c, DateTime now)
		{
			return now.Date >= c.start && now.Date <= c.end;
		}

		/// <summary>Coupons the account holds and has not used: those it registered, and for members those given to all.</summary>
		JsonObject MyCouponList(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			DateTime now = DateTime.Now;
			JsonArray list = new JsonArray();
			foreach (ServerData.Coupon c in data.coupons)
			{
				DateTime registered;
				bool held = a.registeredCoupons.TryGetValue(c.code, out registered) || (c.holder == "all" && !a.IsGuest);
				if (!held || a.usedCoupons.ContainsKey(c.code) || !CouponValid(c, now))
					continue;
				list.Add(new JsonObject
				{
					["coupon_title"] = c.title,
					["app_id"] = APP_ID,
					["product_id"] = c.productId,
					["skin_id"] = c.skin,
					["special_skin_code"] = c.special,
					["start_date"] = Date(c.start),
					["end_date"] = Date(c.end),
					["reg_date"] = Date(registered != DateTime.MinValue ? registered : c.start),
					["coupon_code"] = c.code
				});
			}
			JsonObject r = Res(OK);
			r["myCouponList"] = list;
			return r;
		}

		/// <summary>A known, current, unused coupon gives its product (buy history entry paid by COUPON).</summary>
		JsonObject CouponUse(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			if (form["email"].Length > 0 && !string.Equals(form["email"].Trim(), a.email, StringComparison.OrdinalIgnoreCase))
				return Res(NOT_ALLOWED);
			DateTime now = DateTime.Now;
			ServerData.Coupon c = data.FindCoupon(CouponCode(form["coupon_code"]));
			Product product = c == null ? null : data.FindProduct(c.productId);
			if (product == null)
				return Res(NO_COUPON);
			if (!CouponValid(c, now))
				return Res(COUPON_EXPIRED);
			if (a.usedCoupons.ContainsKey(c.code))
				return Res(COUPON_USED);

			a.usedCoupons[c.code] = now;
			a.purchases.Add(PurchaseOf(product, "COUPON", "0", c.code, now));
			JsonObject r = Res(OK);
			r["RES"] = OK;
			r["CODE"] = OK;
			r["MSG"] = "COUPON_USE:" + product.id;
			return r;
		}

		JsonObject CouponRegister(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			ServerData.Coupon c = data.FindCoupon(CouponCode(form["coupon_code"]));
			if (c == null || data.FindProduct(c.productId) == null)
				return Res(NO_COUPON);
			if (!CouponValid(c, DateTime.Now))
				return Res(COUPON_EXPIRED);
			if (a.usedCoupons.ContainsKey(c.code))
				return Res(COUPON_USED);
			bool added = !a.registeredCoupons.ContainsKey(c.code);
			if (added)
				a.registeredCoupons[c.code] = DateTime.Now;
			JsonObject r = Res(OK);
			r["success"] = added ? "y" : "n";
			r["MSG"] = added ? "" : "already registered";
			return r;
		}

		/// <summary>The current coupons given to all accounts (codes of the others are not told).</summary>
		JsonObject CouponList(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			JsonArray list = new JsonArray();
			foreach (ServerData.Coupon c in data.coupons)
				if (c.holder == "all" && CouponValid(c, DateTime.Now))
					list.Add(new JsonObject { ["coupon_title"] = c.title, ["product_id"] = c.productId, ["start_date"] = Date(c.start), ["end_date"] = Date(c.end) });
			JsonObject r = Res(OK);
			r["couponList"] = list;
			return r;
		}

		JsonObject CouponUseHistory(FormData form, string host)
		{
			Account a = Authorized(form);
			if (a == null)
				return Res(NOT_LOGGED_IN);
			JsonArray list = new JsonArray();
			foreach (KeyValuePair<string, DateTime> used in a.usedCoupons)
			{
				ServerData.Coupon c = data.FindCoupon(used.Key);
				list.Add(new JsonObject { ["coupon_code"] = used.Key, ["coupon_title"] = c == null ? "" : c.title, ["product_id"] = c == null ? "" : c.productId, ["use_date"] = Time(used.Value) });
			}
			JsonObject r = Res(OK);
			r["myCouponUseHistory"] = list;
			return r;
		}

		/// <summary>Coupons come from the backend's data; an account may not make them.</summary>
		JsonObject CouponCreate(FormData form, string host)
		{
			return Res(Authorized(form) == null ? NOT_LOGGED_IN : NOT_ALLOWED);
		}

		#endregion
	}
}
