/*
 * Manages the current web user. Logon checks the code and password with a parameterized query,
 * builds a BaseUserInfo from several table lookups, caches it in session under "sysUserInfo" and
 * writes a MachineKey-protected user ID cookie. UserInfo returns the session copy, refreshing its
 * function IDs when the role version has changed. When the session is empty, it rebuilds the user
 * from the cookie. All queries share one lazily created DAL.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;

using ZENDATO.Data;
namespace Nature.User
{
	/// <summary>
	/// 处理用户的增加，修改、删除等操作
	/// </summary>
	public class UserManage
	{
		private DataAccessLibrary dal;
		public DataAccessLibrary DAL
		{
			get
			{
				// The DAL is created on first use; the setter lets a caller supply its own
				// instance.
				if (dal==null)
					dal=new DataAccessLibrary();
				return dal;
			}
			set{dal=value;}
		}

		public BaseUserInfo UserInfo
		{
			get
			{
				if(HttpContext.Current.Session["sysUserInfo"]!=null)
				{
					BaseUserInfo oldUserInfo = (BaseUserInfo) HttpContext.Current.Session["sysUserInfo"];
					// Each read costs one query. A changed version refreshes FunctionIDs and
					// RoleVersion on the cached object in place, but RoleID is not re-read.
					string version = DAL.ExecuteString("select Version from Role_RoleVersion");
					if(version!=oldUserInfo.RoleVersion)
						LoadUserFunction(oldUserInfo);
					return oldUserInfo;
				}
				else
				{
					string userID = this.UserIDbyCookie;
					if(userID==null)
						return null;
					long numericUserID;
					// Only a numeric ID goes on, because CreateUserInfoFromDataBase places it
					// directly into query text.
					if(!long.TryParse(userID, out numericUserID))
						return null;
					
					// The rebuilt user is returned but not stored in session here, so later reads
					// rebuild it again until the setter runs.
					return CreateUserInfoFromDataBase(userID);
				}
			}
			set
			{
				HttpContext.Current.Session["sysUserInfo"]=value;
			}
		}

		public string UserIDbyCookie
		{
			get
			{
				if(HttpContext.Current.Request.Cookies["sysUserID"]!=null)
				{
					// Cookie 中是用机器密钥加密并签名的用户ID，被改动过的返回 null
					try
					{
						// The purpose "sysUserID" must match the one the setter uses. Any failure,
						// such as bad Base64 or a changed payload, is caught and yields null.
						return Encoding.UTF8.GetString(MachineKey.Unprotect(Convert.FromBase64String(HttpContext.Current.Request.Cookies["sysUserID"].Value), "sysUserID"));
					}
					catch
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				HttpContext.Current.Response.Cookies["sysUserID"].Value=Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(value), "sysUserID"));
			}
		}

		/// <summary>
		/// 用户登录
		/// </summary>
		public string Logon(string UserCode,string PassWord)
		{
			// Only spaces are trimmed, and a null UserCode throws.
			UserCode = UserCode.Trim(new char[]{' '});
			string safePassWord = PassWord==null ? "" : PassWord;
			// Parameters are cleared before and after the query so none are left on the shared DAL
			// for later queries.
			DAL.ParameterManager.ClearParameter();
			DAL.ParameterManager.AddNewInParameter<string>("@UserCode",UserCode);
			DAL.ParameterManager.AddNewInParameter<string>("@UserPassword",safePassWord);
			string cmdText = "select UserID from Person_User_Info where UserCode = @UserCode and UserPassword = @UserPassword";
			string userID = DAL.ExecuteString(cmdText);
			DAL.ParameterManager.ClearParameter();
			if(userID == null)
			{
				return null;
			}
			else
			{
				// The setter stores the user in session; the getter then reads it back and runs
				// the role version query.
				UserInfo = CreateUserInfoFromDataBase(userID);				
				return UserInfo.UserID;
			}
			
		}

		/// <summary>
		/// 根据用户ID，读取相关用户基本信息
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <returns>用户ID，姓名及所属机构</returns>
		private BaseUserInfo CreateUserInfoFromDataBase(string userID)
		{
			BaseUserInfo userInfo = new BaseUserInfo();
			userInfo.UserID = userID;
			// The cookie is rewritten on every rebuild, including rebuilds from the cookie itself.
			this.UserIDbyCookie=userID;
			string cmdText="";
			cmdText="select PersonID from Person_User_Info where UserID = "+userID+"";
			userInfo.PersonID = DAL.ExecuteString(cmdText);
			cmdText="select 姓名 from Person_Info where PersonID = "+userInfo.PersonID+"";
			userInfo.PersonName = DAL.ExecuteString(cmdText);
			cmdText="select RoleID from Role_RoleUser where UserID = "+userID+"";
			userInfo.RoleID=DAL.ExecuteStringsByColumns(cmdText);
			// With no roles, FunctionIDs stays "" and RoleVersion stays null.
			if(userInfo.RoleID.Length==0)
			{
			}
			else
			{
				this.LoadUserFunction(userInfo);
			}
			cmdText="select DepartmentID from Dept_Department_Person where PersonID = "+userInfo.PersonID+"";
			userInfo.DepartmentID =DAL.ExecuteStringsByColumns(cmdText);
			if(userInfo.DepartmentID.Length==0)
			{
			}
			else
			{
				// Only the first department's name is loaded.
				cmdText="select 机构简称 from Dept_Department where DepartmentID = "+userInfo.DepartmentID[0]+"";
				userInfo.DepartmentName = DAL.ExecuteString(cmdText);
			}
			
			return userInfo;
		}

		private string LoadUserFunction(BaseUserInfo userInfo)
		{
			string funid;
			string FunctionIDs="";
			string cmdText="";
			string[] RoleIDs = userInfo.RoleID;
			foreach(string RoleID in RoleIDs)
			{
				cmdText="select FunctionIDs from Role_Role where RoleID = "+RoleID;
				funid = DAL.ExecuteString(cmdText);
				// Null or empty results are skipped. For example, roles returning "1,2" and "5"
				// build "1,2,5,".
				if(funid!=null && funid.Length>0)
					FunctionIDs=FunctionIDs+funid+",";
			}
			// Removes the trailing comma, so "1,2,5," becomes "1,2,5" and no roles leave "".
			FunctionIDs = FunctionIDs.TrimEnd(new char[]{','});
			userInfo.FunctionIDs=FunctionIDs;
			cmdText="select Version from Role_RoleVersion ";
		    userInfo.RoleVersion= DAL.ExecuteString(cmdText);
			return FunctionIDs;
		}
	}
}
