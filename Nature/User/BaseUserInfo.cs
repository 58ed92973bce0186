/*
 * Holds one signed-in user's identity as plain get/set properties with no logic of its own: IDs,
 * person and department names, role and department ID arrays, a role version string and a
 * comma-joined list of function IDs.
 */
using System.Web;

namespace Nature.User
{
	/// <summary>
	/// 用户基本信息，包括用户ID，姓名，所属机构编码
	/// </summary>
	public class BaseUserInfo
	{
		#region 字段及属性
		
		#region 字段

		private string _userID="";
		private string _personID="";
		private string _personName="";
		private string _departmentName="";
		/// <summary>
		/// DepartmentID and RoleID start as null until a caller assigns them.
		/// </summary>
		private string[] _departmentID;
		private string[] _roleID;
		/// <summary>
		/// Starts null and is compared with the stored role version to decide whether FunctionIDs
		/// must be reloaded.
		/// </summary>
		private string _roleVersion;
		/// <summary>
		/// Holds function IDs joined by commas, such as "1,2,5".
		/// </summary>
		private string _functionIDs="";
		#endregion

		#region 属性
		public string UserID
		{
			get {return _userID;}
			set {_userID=value;}
		}
		public string PersonID
		{
			get {return _personID;}
			set {_personID=value;}
		}
		public string PersonName
		{
			get{return _personName;}
			set {_personName=value;}
		}
		public string[] DepartmentID
		{
			get{return _departmentID;}
			set {_departmentID=value;}
		}
		public string DepartmentName
		{
			get{return _departmentName;}
			set {_departmentName=value;}
		}
		public string[] RoleID
		{
			get{return _roleID;}
			set{_roleID=value;}
		}
		public string RoleVersion
		{
			get{return _roleVersion;}
			set{_roleVersion=value;}
		}
		public string FunctionIDs
		{
			get{return _functionIDs;}
			set{_functionIDs=value;}
		}

		public string GetUserButtonID(string functionID)
		{
			return ""; 
		}
		#endregion

		#endregion
	}
}
