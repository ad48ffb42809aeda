/*
 * Builds the application's data layer from a connection string and a database kind. Reload picks a
 * connection provider and wraps it in the business object, whose ORM helper every table call and
 * manager created afterwards then shares. It also creates the log, config and where-remark tables,
 * and finally writes a start-up log entry. InitializeDatabase asks the helper for each entity
 * table and syncs region reference data from JSON files, ending the process if that sync fails.
 * TryCreateField and DoExamData are separate steps for existing databases, and
 * TryCreateAccessDB_FileName makes an empty Access file through ADOX.
 */
using ADOX;
using Newtonsoft.Json;
using CalnoVia.MINEREX.Model;
using TorsaRen.DB;
using TorsaRen.BizStruts.BizLog;
using TorsaRen.Extend;
using TorsaRen.Framework;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.Log;
using TorsaRen.Framework.ORM;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using Action;
using Data.Restore;
using Data.Exam;
using Data.Common;
using Data.Rule;
using Data;

namespace CalnoVia.MINEREX.BizLogic
{
	/// <summary>
	/// BizLogicImpl
	/// </summary>
	public class BizLogicImpl
	{

		#region BizLogicImpl

		/// <summary>
		/// The fields must be set before Reload runs, because Reload reads dbKind and connStr to
		/// choose the provider. appLog reaches only the business object, while dbAccessLog also
		/// goes to the config and where-remark providers.
		/// </summary>
		public BizLogicImpl( string appName, string connStr, DbKind dbKind, ISimpleLog appLog, ISimpleLog dbAccessLog )
		{
			this.appName = appName;

			this.connStr = connStr;

			this.dbKind = dbKind;

			this.appLog = appLog;
			this.dbAccessLog = dbAccessLog;

			Reload( );
		}

		private string connStr;

		private DbKind dbKind;

		private ISimpleLog appLog;

		private ISimpleLog dbAccessLog;

		/// <summary>
		/// Rebuilds every provider and manager from scratch, so a second call replaces all public
		/// properties with new instances bound to a new connection provider. Only the Access
		/// provider takes the connection count.
		/// </summary>
		public void Reload( int connnum = 20 )
		{
            connnum = 20;
			IDbConnProvider currDBProvider;

			// An unknown kind throws before any property is assigned, so a failed Reload leaves
			// the instances from an earlier Reload in place.
			if( dbKind == DbKind.MicrosoftAccess )
				currDBProvider = new DbConnProviderImpl_MSAccessOleDB( connStr, connnum );
			else if( dbKind == DbKind.MicrosoftSqlServer )
				currDBProvider = new DbConnProviderImpl_MSSQLServer( connStr );
			else if( dbKind == DbKind.MySQL )
				currDBProvider = new DbConnProviderImpl_MySQL( connStr );
			else
				throw new Exception( "未知的数据库必型" );

			Business = new Business.BusinessImpl( currDBProvider, appLog, dbAccessLog );

			// DbHelper is copied from the business object, and InitializeDatabase on the next line
			// depends on it, so this assignment must come first.
			if( Business != null ) DbHelper = Business.DbHelper;

			InitializeDatabase( );
			// The biz log appender writes to the table named here, and the TryCreateTable call
			// below makes that table before StartLog adds its first entry.
			BizLogAppenderImpl_Orm ba_Orm = new BizLogAppenderImpl_Orm( currDBProvider, "tbd_biz_log" );
            // Entries are tagged with the EMU type string and the current user's name taken at
            // this moment.
            UserLogMng = new TorsaRen.BizStruts.BizLog.BizLogMngImpl<CalnoVia.MINEREX.Model.EventId_EMUser>( ba_Orm, EnumIdEMUser.Type.EMU.ToString( ), Framework.GetUserName( ) );
			( ( UserLogMng as BizLogMngImpl<EventId_EMUser>).Appender as BizLogAppenderImpl_Orm ).TryCreateTable();
			
			// The config and where-remark providers share the same connection provider and access
			// log but each keeps its own table.
			ConfigProvider = new ConfigProviderImpl_Orm( currDBProvider, "tbd_config", dbAccessLog );
			WhereRemProvider = new WhereRemProviderImpl_Orm( currDBProvider, "tbd_whereremark", dbAccessLog );
			( ConfigProvider as ConfigProviderImpl_Orm ).TryCreateTable( );
		    ( WhereRemProvider as WhereRemProviderImpl_Orm ).TryCreateTable( );

            // Each manager receives this object and may read the properties set above, so they
            // stay after those assignments. TimeRuleService gets DbHelper directly and so holds
            // the helper from this particular Reload.
            SolutionMng = new Action.SolutionMngImpl(this);
            DataPacketBuilder = new DataPacketBuilderImpl(this);
            BaseData = new BaseDataMngImpl(this, true );
            LessonMng = new LessonMngImpl( this );
            RlnAndRuleMng = new RlnAndRuleMngImpl( this );
            MeetingMng = new MeetingMngImpl( this );
            TimeAndRlnMng = new TimeRuleService( this.DbHelper );
            ExaminationMng = new Action.ExaminationMngImpl(this);

			// StartLog is called last because it needs UserLogMng and its table. Its returned
			// exception is discarded here, so a failed start-up log does not stop Reload.
			StartLog( );
		}

		/// <summary>
		/// Set only in the constructor; it is used as the prefix of the start-up log text.
		/// </summary>
		private readonly string appName;
		public string AppName
		{
			get { return appName; }
		}

		/// <summary>
		/// DbHelper and the properties below have private setters, and only Reload assigns them.
		/// </summary>
		private ORMDbHelperImpl dbHelper;
		public ORMDbHelperImpl DbHelper
		{
			get { return dbHelper; }
			private set { dbHelper = value; }
		}

		private Business.BusinessImpl business;
		public Business.BusinessImpl Business
		{
			get { return business; }
			private set { business = value; }
		}

		private IBizLogMng userLogMng;
		public IBizLogMng UserLogMng
		{
			get { return userLogMng; }
			private set { userLogMng = value; }
		}

		private IConfigProvider configProvider;
		public IConfigProvider ConfigProvider
		{
			get { return configProvider; }
			private set { configProvider = value; }
		}
		private IWhereRemProvider whereRemProvider;
		public IWhereRemProvider WhereRemProvider
		{
			get { return whereRemProvider; }
			private set { whereRemProvider = value; }
		}
        private Action.SolutionMngImpl solutionMng;
        public Action.SolutionMngImpl SolutionMng
		{
			get { return solutionMng; }
			private set { solutionMng = value; }
		}
		private DataPacketBuilderImpl dataPacketBuilder;
		public DataPacketBuilderImpl DataPacketBuilder { get { return dataPacketBuilder; } private set { dataPacketBuilder = value; } }
        private BaseDataMngImpl baseData;
        public BaseDataMngImpl BaseData { get { return baseData;  } private set { baseData = value;} }
        private LessonMngImpl lessonMng;
        public LessonMngImpl LessonMng { get { return lessonMng; } private set { lessonMng = value; } }
        private RlnAndRuleMngImpl rlnAndRuleMng;
        public RlnAndRuleMngImpl RlnAndRuleMng { get { return rlnAndRuleMng; } private set { rlnAndRuleMng = value; } }

        private Action.ExaminationMngImpl examinationMng;
        public Action.ExaminationMngImpl ExaminationMng { get { return examinationMng; } private set { examinationMng = value; } }

        private MeetingMngImpl meetingMng;
        public MeetingMngImpl MeetingMng { get { return meetingMng; } private set { meetingMng = value; } }

        private TimeRuleService timeAndRlnMng;
        internal TimeRuleService TimeAndRlnMng { get { return timeAndRlnMng; } private set { timeAndRlnMng = value; } }

		#endregion

		/// <summary>
		/// Static, so no instance or open database is needed. Any exception is returned as false
		/// together with its message instead of being thrown.
		/// </summary>
		[STAThread]
		public static KeyText<bool> TryCreateAccessDB_FileName( string fileName )
		{
            Catalog cat = new CatalogClass();

			try
			{
				// The file name is placed directly into a Jet OLE DB connection string, and ADOX
				// creates the database at that path.
				cat.Create( "Provider=Microsoft.Jet.OLEDB.4.0;data source=" + fileName + ";Jet OLEDB:Engine Type=5" );

                OleDbConnection cn = cat.ActiveConnection as OleDbConnection;
				if( cn != null ) cn.Close( );

				return new KeyText<bool>( true );
			}
			catch( Exception ex )
			{
				return new KeyText<bool>( false, ex.Message );
			}
		}

		/// <summary>尝试对旧版数据库添加新字段（用于版本升级时）</summary>
		[STAThread]
		public bool TryCreateField()
		{
            DbHelper.TryCreateField<EnVCSolution>(new string[] { "clmvalue0", "clmvalue1", "clmName" });
            DbHelper.TryCreateField<EnVCSolutionCfg>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCSolutionSnapshot>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGrade>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCSquad>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCSubject>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCTeacher>(new string[] { "clmvalue0", "clmvalue1", "clmTeacherNo", "clmSubjectName", "clmGender" });
            DbHelper.TryCreateField<EnVCArea>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCClassroom>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCResource>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGradeLesson>(new string[] { "clmvalue0", "clmvalue1", "clmSubjectNo" });
            DbHelper.TryCreateField<EnVCLessonCategory>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCLesson>(new string[] { "clmvalue0", "clmvalue1", "clmSubjectNo", "clmSubjectName" });
            DbHelper.TryCreateField<EnVCLessonAct>(new string[] { "clmvalue0", "clmvalue1", "clmSubjectNo" });
            DbHelper.TryCreateField<EnVCMeeting>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCMeetingAct>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCMeetingTeacher>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCPreSchedule>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCEntityRelation>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfLsnSeries>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfTchActSumSmooth>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfTchMutex>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfTchStyle>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfView>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCEntityTimeAbsRule>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCGroupOfRule>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCEntityCombTimeAbsRule>(new string[] { "clmvalue0", "clmvalue1" });
            DbHelper.TryCreateField<EnVCEntityLock>(new string[] { "clmvalue0", "clmvalue1" });

            DbHelper.TryCreateField<EnVCSolution>(new string[] { "clmValue2", "clmValue3", "clmValue4", "clmValue5", "clmValue6", "clmValue7", "clmValue8", "clmValue9", "clmValue10" });
            DbHelper.TryCreateField<EnVCSubject>(new string[] { "clmValue2" });
            DbHelper.TryCreateField<EnVCExamSubjectAct>(new string[] { "clmRoomNo", "clmOptionSubjectCount" });
            DbHelper.TryCreateField<EnVCPublicTime>(new string[] { "clmIsExamTime"});
            DbHelper.TryCreateField<EnVCTempChangeAct>(new string[] { "clmSplitOfLsnAsSelfDo", "clmManHours", "clmGradeId", "clmIsMovingForward" });
            DbHelper.TryCreateField<EnVCTeacherSpecialRule>(new string[] { "clmHasCases","clmHasReset","clmHasLinkage"});
            DbHelper.TryCreateField<EnVCLessonAct>(new string[] { "clmLevel","clmSplitOfLsnAsSelfDo"});
            DbHelper.TryCreateField<EnVCExamScreening>(new string[] { "clmIsExamTime" });                       

            return false;
		}

		/// <summary>
		/// Runs its body once per database, keyed by a DbConfig row with key clmImportDb. If that
		/// row is missing, all exam subject act rows are loaded, deleted and then re-added after
		/// the drop of the index. The marker is then stored with value "1", so later calls find it,
		/// skip the work and return true.
		/// </summary>
		public bool DoExamData()
		{
			Data.Restore.DbConfig db = DbHelper.Query<Data.Restore.DbConfig>(new WhereList { new WhereNodeString(nameof(Data.Restore.DbConfig.Key), "clmImportDb") }).FirstOrDefault();
			if (db == null)
			{
				List<Data.Exam.EnVCExamSubjectAct> list = DbHelper.Query<Data.Exam.EnVCExamSubjectAct>(null).ToList();
				DbHelper.Delete_List(list);
				try
				{
					// Any failure of this drop is ignored, and the saved rows are still re-added
					// below.
					DbHelper.SQLQuery("drop index pk_act_seq_id on sg_vcexamsubjectact");
				}
				catch (System.Exception)
				{
				}
				DbHelper.Add_List(list);
				Data.Restore.DbConfig cf = new Data.Restore.DbConfig();
				cf.Key = "clmImportDb";
				cf.Value = "1";
				DbHelper.Add(cf);
			}
			return true;
		}

		#region Create Table...

		/// <summary>初始化数据库</summary>
		private void InitializeDatabase()
		{
            //这个表已经删除
            try
            {
                // Any exception from removing this table is ignored, so start-up continues to the
                // table creation below.
                DbHelper.TryDeleteTable<Data.EnVCTempChangeAct2>();
            }
            catch (System.Exception)
            {
            }

            // Tables are requested in this order. A new entity needs a line here, and older
            // databases also need its later columns listed in TryCreateField.
            DbHelper.TryCreateTable<EnVCSolution>();
            DbHelper.TryCreateTable<EnVCSolutionCfg>();
            DbHelper.TryCreateTable<EnVCSolutionSnapshot>();
            DbHelper.TryCreateTable<EnVCGrade>();
            DbHelper.TryCreateTable<EnVCSquad>();
            DbHelper.TryCreateTable<EnVCSubject>();
            DbHelper.TryCreateTable<EnVCTeacher>();
            DbHelper.TryCreateTable<EnVCArea>();
            DbHelper.TryCreateTable<EnVCClassroom>();
            DbHelper.TryCreateTable<EnVCResource>();
            DbHelper.TryCreateTable<EnVCGradeLesson>();
            DbHelper.TryCreateTable<EnVCLessonCategory>();
            DbHelper.TryCreateTable<EnVCLesson>();
            DbHelper.TryCreateTable<EnVCLessonAct>();
            DbHelper.TryCreateTable<EnVCMeeting>();
            DbHelper.TryCreateTable<EnVCMeetingAct>();
            DbHelper.TryCreateTable<EnVCMeetingTeacher>();
            DbHelper.TryCreateTable<EnVCPreSchedule>();
            DbHelper.TryCreateTable<EnVCEntityRelation>();
            DbHelper.TryCreateTable<EnVCGroupOfLsnSeries>();
            DbHelper.TryCreateTable<EnVCGroupOfTchActSumSmooth>();
            DbHelper.TryCreateTable<EnVCGroupOfTchMutex>();
            DbHelper.TryCreateTable<EnVCGroupOfTchStyle>();
            DbHelper.TryCreateTable<EnVCGroupOfView>();
            DbHelper.TryCreateTable<EnVCEntityTimeAbsRule>();
            DbHelper.TryCreateTable<EnVCGroupOfRule>();
            DbHelper.TryCreateTable<EnVCEntityCombTimeAbsRule>();
            DbHelper.TryCreateTable<EnVCEntityLock>();
            DbHelper.TryCreateTable<EnVCTeacherSpecialRule>();
            DbHelper.TryCreateTable<EnVCTeacherSpecialRuleDetails>();
            DbHelper.TryCreateTable<EnVCExamination>();
            DbHelper.TryCreateTable<EnVCExamScreening>();
            DbHelper.TryCreateTable<EnVCExamRoom>();
            DbHelper.TryCreateTable<EnVCExamSubject>();
            DbHelper.TryCreateTable<EnVCScreeningBanTeacher>();
            DbHelper.TryCreateTable<EnVCExamSubjectAct>();
            DbHelper.TryCreateTable<EnVCClassTime>();
            DbHelper.TryCreateTable<EnVCPublicTime>();
            DbHelper.TryCreateTable<EnVCTempChangeAct>();
            DbHelper.TryCreateTable<EnVcProvince>();
            DbHelper.TryCreateTable<EnVcCounty>();
            DbHelper.TryCreateTable<EnVcCity>();
            DbHelper.TryCreateTable<DbConfig>();
            DbHelper.TryCreateTable<EnVCSubjectSpecialRule>();
            DbHelper.TryCreateTable<EnVCScreeningStaticTeacher>();
            DbHelper.TryCreateTable<EnVCTeacherScreeningSpecialRule>();
            DbHelper.TryCreateTable<EnVCTeacherScreeningSpecialRuleDetails>();
            DbHelper.TryCreateTable<EnVCEntityWeight>();

            DbHelper.TryCreateTable<EnVCCustomAct>();

		
            //添加市级数据

            InitCountyData();		
		}

        /// <summary>
        /// Loads province, city and county lists from JSON files under the working directory and
        /// compares each with its table by row count only. A table whose count differs is cleared
        /// and refilled from its file, while a table with matching count is left alone even if its
        /// contents differ.
        /// </summary>
        private void InitCountyData()
        {
            InitData init = new InitData();
            bool isShow = false;
            try
            {
                // The path is built from Environment.CurrentDirectory, so it depends on the
                // process's working directory rather than the executable's folder.
                string s = System.IO.File.ReadAllText(Environment.CurrentDirectory + "\\data\\province.json", Encoding.UTF8);
                List<EnVcProvince> provinceList = JsonConvert.DeserializeObject<List<EnVcProvince>>(s);

                string s1 = System.IO.File.ReadAllText(Environment.CurrentDirectory + "\\data\\city.json", Encoding.UTF8);
                List<EnVcCity> cityList = JsonConvert.DeserializeObject<List<EnVcCity>>(s1);

                string s2 = System.IO.File.ReadAllText(Environment.CurrentDirectory + "\\data\\county.json", Encoding.UTF8);
                List<EnVcCounty> countyList = JsonConvert.DeserializeObject<List<EnVcCounty>>(s2);

                List<EnVcProvince> dbProvinceList = DbHelper.Query<EnVcProvince>(null).ToList();
                List<EnVcCity> dbCityList = DbHelper.Query<EnVcCity>(null).ToList();
                List<EnVcCounty> dbCountyList = DbHelper.Query<EnVcCounty>(null).ToList();

                init.Msg = "正在初始化省份数据:";

                // The progress window is shown only if at least one table needs replacing. For
                // example, with 34 provinces in the file and 0 in the table it is shown, the empty
                // list is deleted and 34 rows are added.
                if (dbProvinceList.Count != provinceList.Count 
                    || dbCityList.Count != cityList.Count 
                    || dbCountyList.Count != countyList.Count)
                {
                    init.Show();
                    isShow = true;
                }
                // Each table is replaced independently, so a city mismatch alone leaves provinces
                // and counties untouched.
                if (dbProvinceList.Count != provinceList.Count)
                {
                    DbHelper.Delete_List(dbProvinceList);
                    DbHelper.Add_List(provinceList);
                }
                init.Msg = "正在初始化城市数据:";
                if (dbCityList.Count != cityList.Count)
                {
                    DbHelper.Delete_List(dbCityList);
                    DbHelper.Add_List(cityList);
                }
                init.Msg = "正在初始化县区数据:";
                if (dbCountyList.Count != countyList.Count)
                {
                    DbHelper.Delete_List(dbCountyList);
                    DbHelper.Add_List(countyList);
                }
            }
            catch (Exception e)
            {
                // Any exception from reading files, parsing JSON or writing rows shows the full
                // error and then ends the process with exit code 0.
                ExUI.ShowErrInfo("初始化数据出错:" + e.ToString());
                Environment.Exit(0);
            }
            finally
            {
                // The window is closed only if it was actually shown above.
                if (isShow)
                    init.Close();
            }
        }

        #endregion

		/// <summary>记录本次启动日志</summary>
		internal Exception StartLog()
		{
			// AddLog and Commit run inside one transaction. Any exception from them rolls the
			// transaction back and is returned rather than thrown, and null means success.
			using( ITransactionProvider tranProvider = GetTransactionProvider( ) )
			{
				tranProvider.Begin( );

				try
				{
					// The login id and the display name both take the same value from
					// Framework.GetUserName.
					EnBizLog startlog = new EnBizLog( ) {
						IsSuccessfulEvent = true,
						UserLoginId = Framework.GetUserName( ),
						UserName = Framework.GetUserName( ),
						BizEventTime = DateTime.Now,
						BizEventContent = this.AppName + " 启动。程序集版本：" + Assembly.GetExecutingAssembly( ).GetName( ).Version,
					};

					UserLogMng.AddLog( startlog );

					tranProvider.Commit( );

					return null;
				}
				catch( Exception ex )
				{
					tranProvider.Rollback( );

					return ex;
				}
			}
		}

		internal ITransactionProvider GetTransactionProvider( )
		{
			// Always returns the Access transaction provider, whatever the dbKind.
			return new AccessTransactionProvider( );
		}
	}
}
