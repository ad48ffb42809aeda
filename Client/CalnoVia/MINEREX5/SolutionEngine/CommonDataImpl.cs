/*
 * Reads province, city and county rows through the ORM helper that the constructor takes once from
 * the module's business logic. Provinces passes a null where-list and applies no filter. Citys and
 * Countys each build a single integer equality condition on the parent id, so cities are fetched
 * per province and counties per city.
 */
using System.Collections.Generic;

using TorsaRen.Action;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using CalnoVia.MINEREX.Model;


using Data.Common;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class CommonDataImpl
    {
        private ORMDbHelperImpl DbHelper;

        public CommonDataImpl(ISolutionEngine thisModule)
        {
            DbHelper = thisModule.BizLogic.DbHelper;
        }
    
        /// <summary>
        /// 省市区
        /// </summary>
        /// <returns></returns>
        public IList<EnVcProvince> Provinces()
        {
            //ToList()方法,无需加载任何相关程序集
            IList<EnVcProvince> provinceList = DbHelper.Query<EnVcProvince>(null).ToList();
            return provinceList;
        }

        public IList<EnVcCity> Citys(int provinceId)
        {
            WhereList wList = new WhereList();
            // The condition names its field through nameof, so it follows the ProvinceId property
            // name.
            wList.Add(new WhereNodeInt(nameof(EnVcCity.ProvinceId), provinceId));
            IList<EnVcCity> cityList = DbHelper.Query<EnVcCity>(wList).ToList();
            return cityList;
        }

        public IList<EnVcCounty> Countys(int cityId)
        {
            WhereList wList = new WhereList();
            wList.Add(new WhereNodeInt(nameof(EnVcCounty.CityId), cityId));
            IList<EnVcCounty> countyList = DbHelper.Query<EnVcCounty>(wList).ToList();
            return countyList;
        }
    }
}
