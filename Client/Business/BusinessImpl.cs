/*
 * Stamps timestamps on entity objects and passes them to an ORM helper for storage. Insert and
 * Update each call SetTypeValue first, then hand the object to DbHelper.Add or DbHelper.Update and
 * return that result unchanged. SetTypeValue checks the object's runtime type against a fixed set
 * of model classes. For a match it writes the current Unix-second value from Time into cTime for
 * inserts or into mTime for updates. Objects of any other type reach the helper without a
 * timestamp. The only shared state is the DbHelper built once in the constructor.
 */
using System;
using System.Collections.Generic;
using Model = CalnoVia.MINEREX.Model;

namespace Business
{
    /// <summary>
    /// 所有表通用的API
    /// </summary>
    public class BusinessImpl
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public TorsaRen.Framework.ORM.ORMDbHelperImpl DbHelper { get; private set; }

        /// <summary>
        /// The connection provider and both logs go straight into one ORM helper, and this class
        /// keeps no other reference to them, so every later database call goes through DbHelper.
        /// </summary>
        public BusinessImpl(TorsaRen.DB.IDbConnProvider connProvider, TorsaRen.Framework.Log.ISimpleLog appLog, TorsaRen.Framework.Log.ISimpleLog dbAccessLog)
        {
            // DbHelper has a private setter, so the helper created here is the one used for the
            // life of this instance.
            DbHelper = new TorsaRen.Framework.ORM.ORMDbHelperImpl(connProvider, appLog, dbAccessLog);
        }

        /// <summary>
        /// 插入
        /// </summary>
        public KeyValuePair<bool, string> Insert<T>(T value) where T : class, new()
        {
            // Type code 0 selects the creation stamp, so cTime is filled before the record is
            // written, while mTime is left as the caller set it.
            SetTypeValue(ref value, 0);
            // The pair from the helper is returned as is; this method adds no check of its own on
            // the bool or the message.
            return DbHelper.Add(value);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public KeyValuePair<bool, string> Update<T>(T value, params string[] properties) where T : class, new()
        {
            // Type code 1 refreshes only mTime and leaves cTime as the caller supplied it, so an
            // updated record keeps its creation time.
            SetTypeValue(ref value, 1);
            // properties is forwarded unchanged to the helper together with the freshly stamped
            // object.
            return DbHelper.Update(value, properties);
        }

        /// <summary>
        /// type 为 0，表示添加记录，需设置数据的添加时间
        /// type 为 1，表示更新记录，需设置数据的更新时间
        /// </summary>
        /// <exception cref="NullReferenceException">不可设置空引用</exception>
        public void SetTypeValue<T>(ref T obj, int type)
        {
            // GetType is called with no null check, so a null argument throws
            // NullReferenceException here, before any branch; for these class types the field
            // writes below change the caller's own object, since obj is never reassigned.
            Type type1 = obj.GetType();
            // Matching uses exact type equality, so a class derived from one of these models fails
            // every test and is left unstamped, and an unlisted type passes through with no change
            // and no error.
            if (type1 == typeof(Model.EnVCSolution))
            {
                // Only 0 means insert; any other value, such as 1 or 2, falls to the else branch
                // and sets mTime.
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCSolution).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCSolution).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGrade))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGrade).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGrade).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCSquad))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCSquad).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCSquad).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCSubject))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCSubject).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCSubject).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCTeacher))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCTeacher).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCTeacher).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCArea))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCArea).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCArea).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCClassroom))
            {
                // Each branch repeats the same pattern, so supporting a new model means adding
                // another exact-type test with both the cTime and mTime assignments.
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCClassroom).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCClassroom).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCResource))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCResource).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCResource).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCLessonCategory))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCLessonCategory).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCLessonCategory).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGradeLesson))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGradeLesson).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGradeLesson).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCLesson))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCLesson).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCLesson).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGroupOfRule))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGroupOfRule).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGroupOfRule).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGroupOfLsnSeries))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGroupOfLsnSeries).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGroupOfLsnSeries).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGroupOfTchActSumSmooth))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGroupOfTchActSumSmooth).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGroupOfTchActSumSmooth).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGroupOfTchMutex))
            {
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGroupOfTchMutex).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGroupOfTchMutex).mTime = Time();
                }
            }
            else if (type1 == typeof(Model.EnVCGroupOfTchStyle))
            {
                // This is the last recognised model; with no final else, any type that reaches
                // past this test returns silently.
                if (type == 0)
                {
                    // 插入时间
                    (obj as Model.EnVCGroupOfTchStyle).cTime = Time();
                }
                else
                {
                    // 更新时间
                    (obj as Model.EnVCGroupOfTchStyle).mTime = Time();
                }
            }
        }

        /// <summary>
        /// 1S=1000MS;1MS=1000US;1US=1000NS
        /// 计算当前时间
        /// </summary>
        /// <returns>返回秒级</returns>
        public Int64 Time()
        {
            // The result is whole seconds since 1970-01-01 00:00, the Unix epoch, read from the
            // UTC clock.
            Int64 retval = 0;
            // Subtracting the parsed date from UtcNow gives a TimeSpan, and the cast to Int64
            // truncates, so 1.5 days after the epoch TotalSeconds is 129600.0, and a moment 0.9 s
            // later still yields 129600.
            retval = (Int64)(DateTime.UtcNow - DateTime.Parse("1970-01-01")).TotalSeconds;//DateTime.UtcNow:获取当前系统的时间,从0001年1月1日0点开始
            // cTime and mTime both take this value, so they share second-level resolution, and two
            // writes within the same second get equal stamps.
            return retval;
        }
    }
}
