/*
 * Defines integer ids for user events, grouped by area into nested static classes, and tags each
 * one with a ConstNode display text. GetNodeText turns an id back into that text through
 * ConstTreeBuilder, which is given this class's type. The groups use separate number ranges: 99xx
 * safety warnings, 10xx app, 11xx solution management, 12xx import/export, 20xx squad arrangement,
 * 90xx integration and 91xx agency integration. Every id declared here is distinct, although
 * member names such as Login repeat across groups.
 */
namespace CalnoVia.MINEREX.Model
{
	using TorsaRen;
	using TorsaRen.Framework;


	/// <summary>
	/// 用户事件
	/// </summary>
	[ConstNode(Text = "用户事件")]
	public class EventId_EMUser
	{

		#region  常量类型

		/// <summary>
		/// 安全警示
		/// </summary>
		public static class SafetyWarning
		{
			/// <summary>
			/// IP审计
			/// </summary>
			[ConstNode(Text = "IP审计")]
			public const int IPAudit = 9901;
			/// <summary>
			/// 未正确提供数据
			/// </summary>
			[ConstNode(Text = "未正确提供数据")]
			public const int Data = 9902;
			/// <summary>
			/// 没有登录
			/// </summary>
			[ConstNode(Text = "没有登录")]
			public const int Login = 9903;

			/// <summary>
			/// 错误的课表方案
			/// </summary>
			[ConstNode(Text = "错误的课表方案")]
			public const int VCSolutionAccess = 9904;

			/// <summary>
			/// 错误的查询条件
			/// </summary>
			[ConstNode(Text = "错误的查询条件")]
			public const int Where = 9905;

			/// <summary>
			/// 集成接口的非法访问
			/// </summary>
			[ConstNode(Text = "集成接口的非法访问")]
			public const int IntegrationAccess = 9909;

		}


		/// <summary>
		/// 应用程序
		/// </summary>
		public static class EMApp
		{

			/// <summary>
			/// Application lifecycle events, numbered from 1001. Codes 1006 to 1008 are unused, and
			/// client exceptions sit at 1009.
			/// </summary>
			[ConstNode(Text = "注册客户")]
			public const int CustomerRegister = 1001;


			[ConstNode(Text = "登录")]
			public const int Login = 1002;

			[ConstNode(Text = "重连")]
			public const int ReLink = 1003;


			[ConstNode(Text = "登出")]
			public const int Logout = 1004;

			[ConstNode(Text = "版本不匹配")]
			public const int VersionEffect = 1005;


			[ConstNode(Text = "客户端异常")]
			public const int ClientException = 1009;
		}

		/// <summary>
		/// 我的课表方案
		/// </summary>
		public static class VCSolutionMng
		{
			/// <summary>
			/// Solution-management events run from 1101 to 1112; 1108 is not used.
			/// </summary>
			[ConstNode(Text = "新建课表方案")]
			public const int NewSolution = 1101;
			[ConstNode(Text = "导入课表方案")]
			public const int ImportSolution = 1102;
			[ConstNode(Text = "复制课表方案")]
			public const int CloneSolution = 1103;
			[ConstNode(Text = "删除课表方案")]
			public const int DeleteSolution = 1104;
			[ConstNode(Text = "打开课表方案")]
			public const int OpenSolution = 1105;
			[ConstNode(Text = "关闭课表方案")]
			public const int CloseSolution = 1106;

			[ConstNode(Text = "修改课表方案信息")]
			public const int ModifySolution = 1107;
			[ConstNode(Text = "修改课表方案发布信息")]
			public const int ModifySolution_WebPublish = 1109;

			[ConstNode(Text = "转交课表方案")]
			public const int DeliverSolution = 1110;

			[ConstNode(Text = "自动排课")]
			public const int DoSchedule = 1111;

			[ConstNode(Text = "保存课表")]
			public const int SaveSolution = 1112;

		}

		/// <summary>
		/// 导入导出
		/// </summary>
		public static class VCImportAndOutput
		{
			/// <summary>
			/// Export and import of base data and lessons use 1201 to 1204, while document exports
			/// jump to 1212 and 1213.
			/// </summary>
			[ConstNode(Text = "导出基础数据")]
			public const int ExportBaseData = 1201;

			[ConstNode(Text = "导入基础数据")]
			public const int ImportBaseData = 1202;

			[ConstNode(Text = "导出课务安排")]
			public const int ExportLesson = 1203;

			[ConstNode(Text = "导入课务安排")]
			public const int ImportLesson = 1204;

			[ConstNode(Text = "导出课表到Excel")]
			public const int ExportToExcel = 1212;

			[ConstNode(Text = "导出课表到Word")]
			public const int ExportToWord = 1213;

		}

		/// <summary>
		/// 选班管理
		/// </summary>
		public static class SquadArrage
		{
			/// <summary>
			/// Squad arrangement events have their own 20xx range.
			/// </summary>
			[ConstNode(Text = "分班")]
			public const int Arrage = 2001;
			[ConstNode(Text = "优化分班")]
			public const int Perfecter = 2002;
		}

		/// <summary>
		/// 第三方集成
		/// </summary>
		public static class Integration
		{
			/// <summary>
			/// Integration ids come in sub-bands: 900x for messages and online users, 901x for
			/// publish sites, 902x for accounts and customers, and 903x for SMS codes.
			/// </summary>
			[ConstNode(Text = "新增消息")]
			public const int AddMessage = 9001;
			[ConstNode(Text = "移除消息")]
			public const int RemoveMessage = 9002;
			[ConstNode(Text = "修改消息")]
			public const int ModifyMessageContent = 9003;
			[ConstNode(Text = "接受消息")]
			public const int ReceiveMessage = 9004;
			[ConstNode(Text = "查询消息")]
			public const int QueryMessage = 9005;

			[ConstNode(Text = "发送试用结束消息")]
			public const int SendTrialEndMessage = 9006;

			[ConstNode(Text = "列出当前在线用户")]
			public const int ListOnlineUser = 9007;


			[ConstNode(Text = "查询课表发布点")]
			public const int QueryPublishSite = 9011;

			[ConstNode(Text = "列出发布点课表方案")]
			public const int ListSlnByPublishSite = 9012;

			[ConstNode(Text = "验证发布点口令")]
			public const int CheckPublishSitePassword = 9013;


			[ConstNode(Text = "获取课表方案数据")]
			public const int GetSolutionDataStream_Publish = 9014;


			/// <summary>
			/// The text "登录" is shared by this id, EMApp.Login, both SMS ids below and
			/// AgencyIntegration.UpdateSolution, so the display text alone does not identify the
			/// event.
			/// </summary>
			[ConstNode(Text = "登录")]
			public const int Login = 9021;

			[ConstNode(Text = "更改用户口令")]
			public const int ModifyUserPassword = 9022;


			[ConstNode(Text = "增加客户信息修改")]
			public const int AddCustomerMR = 9023;

			[ConstNode(Text = "自助重置口令")]
			public const int ResetAdminPassword = 9024;

			[ConstNode(Text = "注册新客户")]
			public const int RegisterNewCustomer = 9025;

			[ConstNode(Text = "登录")]
			public const int TrySendSMSCode4Reg = 9031;

			[ConstNode(Text = "登录")]
			public const int TrySendSMSCode4RetrieveAccount = 9032;

		}




		#endregion

		/// <summary>
		/// 通过事件ID得到名称
		/// </summary>
		/// <param name="eventId"></param>
		/// <returns></returns>
		public static string GetNodeText(int eventId)
		{
			// The lookup searches the constant tree built from this class, so only ids declared
			// here can map to their texts.
			var v = ConstTreeBuilder.GetTreeNode(typeof(EventId_EMUser), eventId);
			if (v != null)
				return v.Text;
			// When no node is found, the number itself is returned as text, so logs still show
			// something for an unknown id.
			return eventId.ToString();
		}


		/// <summary>
		/// 第三方用户集成部分
		/// </summary>
		public static class AgencyIntegration
		{
			/// <summary>
			/// Agency integration ids begin a separate 91xx band after the 90xx integration ids.
			/// </summary>
			[ConstNode(Text = "页面访问")]
			public const int BuildSolution = 9101;

			[ConstNode(Text = "登录")]
			public const int UpdateSolution = 9102;

		}



	}


}
