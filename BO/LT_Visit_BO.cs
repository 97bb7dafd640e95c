/*
 * Models a visit as one record with a list of inner LT_Visit_Inside_BO entries. The outer record
 * holds visit, party and location strings, fixed broiler, layer and dual groups, egg, chicken and
 * cost figures, and filter strings. Every string starts empty except _lid, which starts as "1";
 * the list starts empty and _img_byte starts null.
 */
using System.Collections.Generic;

namespace BO
{
    public class LT_Visit_BO
    {
        public string _op = "";
        public string _eby = "";
        public string _endt = "";

        public string _uid = "";
        public string _cc = "";
        
        public string _add = "";
        public string _cid = "";
        public string _cnm = "";
        public string _cad = "";
        public string _cem = "";
        public string _cmo = "";
        public string _ctype = "";
        public string _ctype_nm = "";
        public string _lat = "";
        public string _lng = "";
        public string _lid = "1";
        public string _lnm = "";
        public string _ref = "";
        public string _vdt = "";
        public string _purpose = "";
        public string _purpose_id = "";
        public string _fedback = "";
        public string _feed_type = "";
        public string _com_type = "";
        public string _com_type_nm = "";
        /// <summary>
        /// The _bl_, _ly_ and _du_ groups share a five-field layout, so code for one group maps to
        /// the others by prefix.
        /// </summary>
        public string _bl_tp = "";
        public string _bl_tpn = "";
        public string _bl_fa = "";
        public string _bl_fs = "";
        public string _bl_we = "";
        public string _ly_tp = "";
        public string _ly_tpn = "";
        public string _ly_fa = "";
        public string _ly_fs = "";
        public string _ly_we = "";
        public string _du_tp = "";
        public string _du_tpn = "";
        public string _du_fa = "";
        public string _du_fs = "";
        public string _du_we = "";
        /// <summary>
        /// The _kien_, mortality, egg, chicken and cost fields are all text, so arithmetic on them
        /// needs parsing and must handle the empty-string case.
        /// </summary>
        public string _kien_chick = "";
        public string _kien_rear = "";
        public string _kien_lay = "";
        public string _mortality = "";
        public string _mortality_current = "";
        public string _egg_prd = "";
        public string _egg_coll_day = "";
        public string _egg_sale_price = "";
        public string _egg_consumed = "";
        public string _egg_con_hh = "";
        public string _chk_con_week = "";
        public string _chk_con_hh = "";
        public string _chk_sold = "";
        public string _chk_sale_price = "";
        public string _fac_main_cost = "";
        public string _other_farm_act = "";
        public string _xml = "";
        public string _fol = "";
        public string _fdt = "";
        public string _frd = "";
        public string _tod = "";
        public string _dept = "";
        public string _loc = "";
        public string _suid = "";
        public string _dist = "";
        public string _vlat = "";
        public string _vlng = "";

        /// <summary>
        /// Starts as an empty list, so entries can be added at once, and each instance gets its own
        /// list.
        /// </summary>
        public List<LT_Visit_Inside_BO> _list_inside_bo = new List<LT_Visit_Inside_BO>();
        /// <summary>
        /// Stays null until image bytes are assigned.
        /// </summary>
        public byte[] _img_byte = null;
    }
}
