/*
 * Maintains records in table PNMSGTM, each keyed by UID_CODE and ACCESS_RT_CODE and carrying a
 * PN_TP_CODE, checking each code against its own master table (ZUPRGHDM, ZNRTCDTM, PNTPCDM).
 * Initialize must run first because it wires the base-class ZZLiveBlock, Trans and ZZLOGON_ID into
 * the helper objects that every other method uses. Search builds a grid from the query QID02215A,
 * Retrieves returns one record for a navigation or lookup mode, and AddNew, Update and Delete
 * change single records after a document-permission check. Every method reports problems by adding
 * LogisticException entries to the entity's Exceptions list rather than throwing, and returns the
 * same entity to the caller. The lookup fields and the one shared _DataPermission object hold
 * state between calls, so each lookup sets TABLE_NAME just before it applies its condition.
 */
using System;
using System.Web;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
//================================================================
// [UID02215AM.cs]
// 그룹 상세 비고 내용관리 Logic (Version 3.2.2020.0517)
//----------------------------------------------------------------
namespace Ixlelin.UserPanel
{
    //class 이름 : UserPanel.UID02215AM 
    //Table 명 	 : PNMSGTM ~ 그룹 상세 비고 내용 
    public class UID02215AM : BLogic
    {
        /// <summary>
        /// Used only as the tag on ZZTrace.Debug calls, so every trace line from this class can be
        /// found under one name.
        /// </summary>
        private const String ZFILE_NAME = "UID02215AM";
        private const String IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Its UID_CODE is set in the constructor, and Default reads per-field default values
        /// through it by field name.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();

        /// <summary>
        /// These three fields are shared scratch state for every lookup in the class; each lookup
        /// replaces them with a new criteria, condition and result list and reads the result before
        /// the next lookup starts, so two calls on one instance must not overlap.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;

        //Initialize
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        private ZZSetting _Setting = new ZZSetting();
        private XConvert _Convert = new XConvert();//데이터 타입 바꿀 때 쓰임

        //생성자
        public UID02215AM()
        {
            objDefault.UID_CODE = "UID02215A";
        }

        /// <summary>
        /// Must be called after the base-class ZZLiveBlock, Trans and ZZLOGON_ID are set and before
        /// any other method, since the helpers copy those values here and use them later without
        /// any check.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            //UID 별 권한
            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            // PNMSGTM is the table this class edits; DataAccessRight is run for it here, and
            // AddNew sets this table again and re-runs DataAccessRight before it reads the
            // security codes.
            _DataPermission.TABLE_NAME = "PNMSGTM";
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            _DataPermission.DataAccessRight();
            
            //문서기능 권한
            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;

            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
        }

        #region 데이터 유효검증 및 디풀트 값 처리

        /// <summary>
        /// Checks one entity in three independent steps, one per code, and records every problem it
        /// finds instead of stopping at the first one, so a caller may get several exceptions at
        /// once. A code that is present is looked up as the top 1 row of its master table, narrowed
        /// by the data permission; no row or an unverified row gives DataNotFd, and a verified row
        /// overwrites the entity's code with the stored value. The entity passed in is changed in
        /// place and also returned.
        /// </summary>
        public UID02215AE Verify(UID02215AE _Entity)
        {
            // Only these two codes are trimmed; PN_TP_CODE is checked as given.
            _Entity.UID_CODE = _Entity.UID_CODE.Trim();
            _Entity.ACCESS_RT_CODE = _Entity.ACCESS_RT_CODE.Trim();

            // UID_CODE is not required here, only validated when present; Update and Delete check
            // it themselves.
            if (Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataMiss", ""));
            }


            if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                // Top = 1 is enough because the lookup matches on the code alone, and only the
                // first row is read.
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                // TABLE_NAME has to be switched before AccessCondition, because the same
                // permission object serves all three master tables and would otherwise filter with
                // the previous table's rules.
                _DataPermission.TABLE_NAME = "ZUPRGHDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                }
                else
                {
                    ZUPRGHDMEntity objSelectEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                    // A row can come back and still fail its Verified flag; that case is treated
                    // the same as no row.
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.UID_CODE = objSelectEntity.UID_CODE;
                        _Entity.UID_NAME01 = objSelectEntity.ABBR_NAME;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                    };
                };
            }

            if (!Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNRTCDTMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

                _DataPermission.TABLE_NAME = "ZNRTCDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", _Entity.ACCESS_RT_CODE));
                }
                else
                {
                    ZNRTCDTMEntity objSelectEntity = (ZNRTCDTMEntity)objEntityContainer[0];
                    // A verified ACCESS_RT_CODE row changes nothing on the entity; unlike the
                    // other two codes, its name is filled in by Default or the post-save lookups,
                    // not here.
                    if (objSelectEntity.Verified == true)
                    {
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", _Entity.ACCESS_RT_CODE));
                    };
                };
            }
            // For example, PN_TP_CODE "A1" with a verified master row stays "A1" (or takes the
            // stored spelling), while a missing row adds PN_TP_CODE / DataNotFd / "A1".
            if (!Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                 objCondition.Equals("PN_TP_CODE", _Entity.PN_TP_CODE);

                _DataPermission.TABLE_NAME = "PNTPCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataNotFd", _Entity.PN_TP_CODE));
                }
                else
                {
                    PNTPCDMEntity objSelectEntity = (PNTPCDMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.PN_TP_CODE = objSelectEntity.PN_TP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataNotFd", _Entity.PN_TP_CODE));
                    };
                };
            } 
            // The caller decides what to do by checking Exceptions.Count; nothing here stops
            // further processing.
            return _Entity;
        }

        /// <summary>
        /// Verifies each entity in order and returns a new list holding the same entity objects, so
        /// the input entities are changed too; an empty input gives an empty list.
        /// </summary>
        public List<UID02215AE> Verify(List<UID02215AE> _Entitys)
        {
            List<UID02215AE> list = new List<UID02215AE>();
            foreach (UID02215AE _Entity in _Entitys)
            {
                list.Add(Verify(_Entity));
            }
            return list;
        }

        /// <summary>
        /// Fills the name and code fields from the configured defaults, then resolves the display
        /// names from the master tables. Unlike Verify, an unknown or unverified code leaves the
        /// entity as it is and adds no exception, so this is safe to call on incomplete input.
        /// </summary>
        public UID02215AE Default(UID02215AE _Entity)
        {
            // Each getDefault call is given the field name and its current value, and its result
            // replaces that value.
            _Entity.UID_NAME01 = objDefault.getDefault("UID_NAME01", _Entity.UID_NAME01);
            _Entity.ACCESS_RT_CODE = objDefault.getDefault("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
            _Entity.ACCESS_RT_NAME01 = objDefault.getDefault("ACCESS_RT_NAME01", _Entity.ACCESS_RT_NAME01);
            _Entity.PN_TP_CODE = objDefault.getDefault("PN_TP_CODE", _Entity.PN_TP_CODE);
            _Entity.PN_TP_NAME01 = objDefault.getDefault("PN_TP_NAME01", _Entity.PN_TP_NAME01);
            ZZTrace.Debug(ZFILE_NAME, "_Entity.UID_CODE=" + _Entity.UID_CODE);
            // UID_CODE takes no default of its own, so this lookup only runs when the caller
            // supplied it.
            if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                _DataPermission.TABLE_NAME = "ZUPRGHDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ZUPRGHDM" + objEntityContainer.Count);

                // Count > 0 with an empty else means a missing master row leaves the defaulted
                // name in place.
                if (objEntityContainer.Count > 0)
                {
                    ZUPRGHDMEntity objSelectEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.UID_CODE = objSelectEntity.UID_CODE;
                        _Entity.UID_NAME01 = objSelectEntity.ABBR_NAME;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ACCESS_RT_CODE=" + _Entity.ACCESS_RT_CODE);
            if (!Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNRTCDTMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                
                objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

                _DataPermission.TABLE_NAME = "ZNRTCDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ZNRTCDTM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    ZNRTCDTMEntity objSelectEntity = (ZNRTCDTMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.ACCESS_RT_CODE = objSelectEntity.ACCESS_RT_CODE;
                        _Entity.ACCESS_RT_NAME01 = objSelectEntity.ACCESS_RT_NAME01;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_TP_CODE=" + _Entity.PN_TP_CODE);
            if (!Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("PN_TP_CODE", _Entity.PN_TP_CODE);

                _DataPermission.TABLE_NAME = "PNTPCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PNTPCDM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    PNTPCDMEntity objSelectEntity = (PNTPCDMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.PN_TP_CODE = objSelectEntity.PN_TP_CODE;
                        _Entity.PN_TP_NAME01 = objSelectEntity.PN_TP_NAME01;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            } 
            return _Entity;
        }

        /// <summary>
        /// Same pattern as the list form of Verify: a new list with the same, now defaulted,
        /// entities in input order.
        /// </summary>
        public List<UID02215AE> Default(List<UID02215AE> _Entitys)
        {
            List<UID02215AE> list = new List<UID02215AE>();
            foreach (UID02215AE _Entity in _Entitys)
            {
                list.Add(Default(_Entity));
            }
            return list;
        }

        #endregion

        #region Listing Interface

        //===================================================================================
        // 조회
        //===================================================================================
        public UID02215AE Search(XEventArgs objEventArgs, UID02215AE _Entity)
        {
            // Reading needs the ACCESS right for UID02215A; without it the entity comes back with
            // NotAccessRight and no Wxf.
            if (!_DocsPermission.AccessRight("UID02215A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02215A", "NotAccessRight", ""));
                return _Entity;
            }

            // ZZSQLStatement loads the query QID02215A for this UID; Restrict and the reader's Top
            // both use Top + 1, so with Top = 20 up to 21 rows are read and every one of them is
            // written to the grid.
            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = Trans;
            oZZSQLStatement.UID_CODE = "UID02215A";
            oZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02215A");

            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;

            // Three filter pairs come from the event data, T1 to T3 with values V1 to V3; each is
            // added to the query before Make, which builds the final SQL.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            oZZQLite.Make();

            QueryRows EntityRows = new QueryRows(Trans);

            EntityRows.CommandText = oZZQLite.SQLStatement;

            EntityRows.Top = objEventArgs.Top + 1;
            EntityRows.Open();

            // The Wxf columns are declared from the query's attribute mappings before any row is
            // added, and the mapping order is also the column order used to read each row.
            Wxf oWxf = new Wxf();
            oWxf.XDeclareStart();
            foreach (AttributeMapping dotMap in oZZQLite.AttributeMappings)
            {
                oWxf.XDeclare(dotMap);
            }

            oWxf.XDeclareFinal();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = Trans;
            string strPK_DATA;
            while (!EntityRows.EOF)
            {
                strPK_DATA = "";
                oWxf.AddNew();
                int i = 0;
                foreach (AttributeMapping dotMap in oZZQLite.AttributeMappings)
                {
                    // The reader's columns are read by position i, which stays in step with the
                    // mapping loop, so the mapping list and the SQL select list must keep the same
                    // order.
                    Object val = EntityRows[i];
                    oWxf[dotMap.Name] = val;
                    // getDefault fills oZZCOLUMN with that table column's metadata, including
                    // PK_COLUMN_BIT.
                    oZZCOLUMN.getDefault(dotMap.TableName, dotMap.ColumnName);

                    // Builds the row key from primary-key columns only: each one is Base64-encoded
                    // as "COLUMN=value" and the parts are joined with "|", e.g. two key columns
                    // give "enc(UID_CODE=X)|enc(ACCESS_RT_CODE=Y)", and no key column gives an
                    // empty string.
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (strPK_DATA != "")
                        {
                            strPK_DATA += "|";
                        }
                        strPK_DATA += ZZGeneral.Base64Encoder(dotMap.ColumnName + "=" + val);
                    }
                    i++;
                }
                // The key string is attached to the row before Update commits it to the Wxf.
                oWxf.PK_DATA = strPK_DATA;
                oWxf.Update();
                EntityRows.MoveNext();
            }

            EntityRows.Close();


            // The grid goes back on the entity; Exceptions stay empty when the query succeeds.
            _Entity.Wxf = oWxf;
            return _Entity;
        }


        /// <summary>
        /// Returns a single PNMSGTM record picked by objEventArgs.UDEF_CODE, ordering by
        /// ACCESS_RT_CODE in the direction set by the ZZOrderByAsc setting. Only the first row of
        /// the result is used, so each mode sets its condition and order so that the wanted record
        /// comes first. When a row is found, its fields and the three master names are copied onto
        /// the entity and DATA_STATUS_CODE becomes "Verified"; an empty result is reported per mode
        /// (see the end of the method).
        /// </summary>
        public UID02215AE Retrieves(XEventArgs objEventArgs, UID02215AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02215A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02215A", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID02215AE> list = new List<UID02215AE>();

            // Top comes from the caller; since only entityMSGTM[0] is read, the setting only
            // limits how many rows are fetched.
            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(PNMSGTMEntity));
            objRetrieve.Top = objEventArgs.Top;

            objCondition = objRetrieve.NewCondition();
            bool bolOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");


	// Modes: FIRST and LAST flip the order, NEXT and PREV set a boundary on ACCESS_RT_CODE, LOOKUP
	// builds expressions from event data, and ACTIVETAB and the default case match exact codes.
	switch (objEventArgs.UDEF_CODE) {
		case "FIRST" :


            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;
		case "LAST" :


            // LAST reverses the configured order so the final record comes first; with ascending
            // order and codes A, B, C this returns C.
            objRetrieve.OrderBy("ACCESS_RT_CODE", !bolOrderByAsc);

            break;
		case "NEXT" :

            // NEXT starts from P_DATA when it is set, else from the current ACCESS_RT_CODE;
            // ascending with current "B" gives ACCESS_RT_CODE > "B" in ascending order, so "C" is
            // returned.
            if (_Entity.P_DATA == "")
            {
                if (bolOrderByAsc)
                {
                    objCondition.GreaterThan("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
                }
                else
                {
                    objCondition.LessThan("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
                }
            }
            else
            {
                if (bolOrderByAsc)
                {
                    objCondition.GreaterThan("ACCESS_RT_CODE", _Entity.P_DATA);
                }
                else
                {
                    objCondition.LessThan("ACCESS_RT_CODE", _Entity.P_DATA);
                }
            }

            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;
		case "PREV" :

            // PREV sets the opposite bound and reverses the order, so the nearest smaller code
            // comes first: ascending with current "B" returns "A", not the first record.
            if (bolOrderByAsc)
            {
                objCondition.LessThan("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
            }
            else
            {
                objCondition.GreaterThan("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
            }

            objRetrieve.OrderBy("ACCESS_RT_CODE", !bolOrderByAsc);

            break;
		case "CANCEL" :


            // CANCEL sets no condition, so it returns the first record in configured order; its
            // only other difference shows when no row exists.
            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;
		case "LOOKUP" :

            ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
            ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

            // LOOKUP_COLUMN_NAME may hold several column names separated by ';', and every name is
            // matched by Expression against the same LOOKUP_DATA.
            String strField = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
            String strValue = objEventArgs.Data["LOOKUP_DATA"];

            strField = strField + ";";

            foreach (String strLookupColumnName in strField.Split(';'))
            {
                // This tests the number of entries in the event data, not the number of column
                // names; with more than one entry each expression goes into its own child
                // condition, otherwise directly into the main condition.
                if (objEventArgs.Data.Count > 1)
                {
                    Condition objChildCondition = objCondition.NewCondition();
                    objChildCondition.Expression(strLookupColumnName, strValue);
                }
                else
                {
                    objCondition.Expression(strLookupColumnName, strValue);
                }
            }


            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;
		case "ACTIVETAB" :


            // ACTIVETAB filters only on ACCESS_RT_CODE; an empty code leaves it unfiltered, so it
            // returns the first record in order.
            if (_Entity.ACCESS_RT_CODE != "")
            {
                objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
            }
            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;

		default :
                // With no matching mode, each non-empty key adds an exact match; with both keys
                // empty the first record in order is returned.
                if (_Entity.UID_CODE != "")
                {
                    objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                }

            if (_Entity.ACCESS_RT_CODE != "")
            {
                objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);
            }
            objRetrieve.OrderBy("ACCESS_RT_CODE", bolOrderByAsc);

            break;
}

            
            // The data-permission filter is applied after the mode's conditions and before the
            // query runs, so it narrows every mode.
            _DataPermission.AccessCondition(objCondition);
            // A set UID_CODE limits every mode, including FIRST, LAST, NEXT and PREV, so
            // navigation stays inside one UID_CODE.
            if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            }

            List<PNMSGTMEntity> entityMSGTM = Trans.RetrieveEntitys<PNMSGTMEntity>(objRetrieve);

            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + entityMSGTM.Count);
            // An empty result means: NEXT gives DataEOF, PREV gives DataBOF, FIRST or LAST gives
            // DataBlank, each returned at once without touching the entity's fields.
            if (entityMSGTM.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (entityMSGTM.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (entityMSGTM.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else
            {
                // For LOOKUP and ACTIVETAB an empty result is not an error; the entity comes back
                // unchanged and without a status.
                if (entityMSGTM.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
                {
                }
                else if (entityMSGTM.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
                {
                }
                else
                {
                    // In the default case an empty result also comes back unchanged, while CANCEL
                    // marks the entity "Verified" even though no row was found.
                    if (entityMSGTM.Count == 0)
                    {
                        if (objEventArgs.UDEF_CODE == "CANCEL")
                        {
                            _Entity.DATA_STATUS_CODE = "Verified";
                        }
                    }
                    else
                    {
                        // The copy below overwrites the entity's keys with the stored ones, then
                        // turns the audit dates into strings and copies the six security codes.
                        PNMSGTMEntity entity = entityMSGTM[0];

                        ZZTrace.IXLELIN_DEBUG_LOG = true;

                        _Entity.UID_CODE = entity.UID_CODE;
                        _Entity.ACCESS_RT_CODE = entity.ACCESS_RT_CODE;
                        _Entity.PN_TP_CODE = entity.PN_TP_CODE;
                        _Entity.UZADD_DATE = _Convert.ToDateTimeString(entity.ZADD_DATE);
                        _Entity.UZADD_USER = entity.ZADD_USER;
                        _Entity.UZCHG_DATE = _Convert.ToDateTimeString(entity.ZCHG_DATE);
                        _Entity.UZCHG_USER = entity.ZCHG_USER;
                        _Entity.USECURITY_CODE1 = entity.ZSECURITY_CODE1;
                        _Entity.USECURITY_CODE2 = entity.ZSECURITY_CODE2;
                        _Entity.USECURITY_CODE3 = entity.ZSECURITY_CODE3;
                        _Entity.USECURITY_CODE4 = entity.ZSECURITY_CODE4;
                        _Entity.USECURITY_CODE5 = entity.ZSECURITY_CODE5;
                        _Entity.USECURITY_CODE6 = entity.ZSECURITY_CODE6;
                       

                        ZZTrace.Debug(ZFILE_NAME, "_Entity.UID_CODE=" + _Entity.UID_CODE);
                        // The three master lookups after the copy fill UID_NAME01,
                        // ACCESS_RT_NAME01 and PN_TP_NAME01 from the stored codes; a missing or
                        // unverified master row leaves the name unchanged and raises nothing.
                        if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
                        {
                            objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                            objRetrieveEntity.Top = 1;

                            objCondition = objRetrieveEntity.NewCondition();
                            objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                            _DataPermission.TABLE_NAME = "ZUPRGHDM";
                            _DataPermission.AccessCondition(objCondition);
                            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                            ZZTrace.Debug(ZFILE_NAME, "ZUPRGHDM" + objEntityContainer.Count);

                            if (objEntityContainer.Count > 0)
                            {
                                ZUPRGHDMEntity objSelectEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                                if (objSelectEntity.Verified == true)
                                {
                                    _Entity.UID_CODE = objSelectEntity.UID_CODE;
                                    _Entity.UID_NAME01 = objSelectEntity.ABBR_NAME;
                                }
                                else
                                {
                                };
                            }
                            else
                            {
                            };
                        }


                        ZZTrace.Debug(ZFILE_NAME, "_Entity.ACCESS_RT_CODE=" + _Entity.ACCESS_RT_CODE);
                        if (!Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
                        {
                            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNRTCDTMEntity));
                            objRetrieveEntity.Top = 1;

                            objCondition = objRetrieveEntity.NewCondition();
                            objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

                            _DataPermission.TABLE_NAME = "ZNRTCDTM";
                            _DataPermission.AccessCondition(objCondition);
                            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                            ZZTrace.Debug(ZFILE_NAME, "ZNRTCDTM" + objEntityContainer.Count);

                            if (objEntityContainer.Count > 0)
                            {
                                ZNRTCDTMEntity objSelectEntity = (ZNRTCDTMEntity)objEntityContainer[0];
                                if (objSelectEntity.Verified == true)
                                {
                                    _Entity.ACCESS_RT_CODE = objSelectEntity.ACCESS_RT_CODE;
                                    _Entity.ACCESS_RT_NAME01 = objSelectEntity.ACCESS_RT_NAME01;
                                }
                                else
                                {
                                };
                            }
                            else
                            {
                            };
                        }


                        ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_TP_CODE=" + _Entity.PN_TP_CODE);
                        if (!Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
                        {
                            objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
                            objRetrieveEntity.Top = 1;

                            objCondition = objRetrieveEntity.NewCondition();
                            objCondition.Equals("PN_TP_CODE", _Entity.PN_TP_CODE);

                            _DataPermission.TABLE_NAME = "PNTPCDM";
                            _DataPermission.AccessCondition(objCondition);
                            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                            ZZTrace.Debug(ZFILE_NAME, "PNTPCDM" + objEntityContainer.Count);

                            if (objEntityContainer.Count > 0)
                            {
                                PNTPCDMEntity objSelectEntity = (PNTPCDMEntity)objEntityContainer[0];
                                if (objSelectEntity.Verified == true)
                                {
                                    _Entity.PN_TP_CODE = objSelectEntity.PN_TP_CODE;
                                    _Entity.PN_TP_NAME01 = objSelectEntity.PN_TP_NAME01;
                                }
                                else
                                {
                                };
                            }
                            else
                            {
                            };
                        }

                        // "Verified" is set only on this path, where a row was actually read; it
                        // tells the caller the entity now mirrors the stored record.
                        _Entity.DATA_STATUS_CODE = "Verified";
                    };
                };

                // The navigation errors above return early, so every other path, found or not,
                // ends here.
                return _Entity;
            };
        }

        #endregion

        #region Maintenance Interface

        //===================================================================================
        // 추가하기 
        //===================================================================================
        public UID02215AE AddNew(UID02215AE _Entity)
        {
            // Adding needs the ADDNEW document right; without it nothing is checked or written.
            if (!_DocsPermission.AccessRight("UID02215A", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02215A", "NotAddnewRight", ""));
                return _Entity;
            }
            // ATVT_CODE records the action on the entity before Verify runs.
            _Entity.ATVT_CODE = "ADDNEW";
            // Verify may change the codes (trimming and the stored spelling), so the checks below
            // use the verified values.
            _Entity = Verify(_Entity);




            // Any exception from Verify stops the insert, so an entity with a bad code is never
            // written.
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            PNMSGTMEntity entity = new PNMSGTMEntity();
            ZZHDKeyLib keyLib = new ZZHDKeyLib();
            keyLib.Trans = Trans;

            // The row is loaded by its two keys; if that gives a verified row, the key pair
            // already exists and DataExist is returned instead of a duplicate insert.
            entity.UID_CODE = _Entity.UID_CODE;
            entity.ACCESS_RT_CODE = _Entity.ACCESS_RT_CODE;
            Trans.RetrieveEntity(entity);
            if (entity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataExist", _Entity.ACCESS_RT_CODE));
                return _Entity;
            }

            // Audit fields are stamped with the current local time and the logged-on user before
            // the save.
            entity.ZADD_DATE = DateTime.Now;
            entity.ZADD_USER = ZZLOGON_ID;
            // Verify left TABLE_NAME pointing at a master table, so it is reset to PNMSGTM and
            // DataAccessRight is run again before ACCESS_AUTH is read for this table's security
            // codes.
            _DataPermission.TABLE_NAME = "PNMSGTM";
            _DataPermission.DataAccessRight();
            // The six security codes and the security right come from the user's access profile
            // for PNMSGTM and are stored on the new row.
            entity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            entity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            entity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            entity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            entity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            entity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            entity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            // The audit and security values go back on the entity so the caller sees what was
            // stored without reading the row again.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(entity.ZADD_DATE);
            _Entity.UZADD_USER = entity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(entity.ZCHG_DATE);
            _Entity.UZCHG_USER = entity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = entity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = entity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = entity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = entity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = entity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = entity.ZSECURITY_CODE6;

            // The keys and PN_TP_CODE are set from the verified entity just before SaveChanges
            // writes the new row.
            entity.UID_CODE = _Entity.UID_CODE;
            entity.ACCESS_RT_CODE = _Entity.ACCESS_RT_CODE;
            entity.PN_TP_CODE = _Entity.PN_TP_CODE;
            Trans.SaveChanges(entity);



            ZZTrace.Debug(ZFILE_NAME, "_Entity.UID_CODE=" + _Entity.UID_CODE);
            // The three lookups after the save fill the display names for the caller; their
            // results do not affect what was written.
            if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                _DataPermission.TABLE_NAME = "ZUPRGHDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ZUPRGHDM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    ZUPRGHDMEntity objSelectEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.UID_CODE = objSelectEntity.UID_CODE;
                        _Entity.UID_NAME01 = objSelectEntity.ABBR_NAME;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            }


            ZZTrace.Debug(ZFILE_NAME, "_Entity.ACCESS_RT_CODE=" + _Entity.ACCESS_RT_CODE);
            if (!Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNRTCDTMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

                _DataPermission.TABLE_NAME = "ZNRTCDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ZNRTCDTM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    ZNRTCDTMEntity objSelectEntity = (ZNRTCDTMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.ACCESS_RT_CODE = objSelectEntity.ACCESS_RT_CODE;
                        _Entity.ACCESS_RT_NAME01 = objSelectEntity.ACCESS_RT_NAME01;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            }


            ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_TP_CODE=" + _Entity.PN_TP_CODE);
            if (!Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
                objRetrieveEntity.Top = 1;

                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("PN_TP_CODE", _Entity.PN_TP_CODE);

                _DataPermission.TABLE_NAME = "PNTPCDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PNTPCDM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    PNTPCDMEntity objSelectEntity = (PNTPCDMEntity)objEntityContainer[0];
                    if (objSelectEntity.Verified == true)
                    {
                        _Entity.PN_TP_CODE = objSelectEntity.PN_TP_CODE;
                        _Entity.PN_TP_NAME01 = objSelectEntity.PN_TP_NAME01;
                    }
                    else
                    {
                    };
                }
                else
                {
                };
            }

            
            // "Verified" here means the row was written; the early returns above leave the status
            // unset.
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        //===================================================================================
        // 갱신하기 
        //===================================================================================
        public UID02215AE Update(UID02215AE _Entity)
        {
            // Changing a row needs the UPDATE document right.
            if (!_DocsPermission.AccessRight("UID02215A", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02215A", "NotUpdateRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "UPDATE";

            // Missing keys are recorded but do not return at once; Verify still runs and the
            // Exceptions.Count check after it stops the update, so one call can report several
            // problems.
            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            }
            if (_Entity.ACCESS_RT_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataMiss", ""));
            }

            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // The row is found by both keys, with the condition narrowed by UpdateCondition; a row
            // that this narrowed condition does not return is reported as DataNotFd, the same as a
            // missing row.
            objRetrieveEntity = new CriteriaRetrieve(typeof(PNMSGTMEntity));
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

            _DataPermission.UpdateCondition(objCondition);
            EntityObject entity = Trans.RetrieveEntity(objRetrieveEntity);
            if (entity != null)
            {
                PNMSGTMEntity objUpdateEntity = (PNMSGTMEntity)entity;
                // A returned object whose Verified flag is false is treated as not found.
                if (objUpdateEntity.Verified)
                {
                    objUpdateEntity.ZCHG_DATE = DateTime.Now;
                    objUpdateEntity.ZCHG_USER = ZZLOGON_ID;

                    // The keys are written back with the values that found the row, so in effect
                    // only PN_TP_CODE and the change audit fields get new values.
                    objUpdateEntity.UID_CODE = _Entity.UID_CODE;
                    objUpdateEntity.ACCESS_RT_CODE = _Entity.ACCESS_RT_CODE;
                    objUpdateEntity.PN_TP_CODE = _Entity.PN_TP_CODE;
                    // The record is saved before the display-name lookups, so a failing lookup
                    // cannot undo the update.
                    Trans.SaveChanges(objUpdateEntity);



                    ZZTrace.Debug(ZFILE_NAME, "_Entity.UID_CODE=" + _Entity.UID_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
                        objRetrieveEntity.Top = 1;

                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                        _DataPermission.TABLE_NAME = "ZUPRGHDM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "ZUPRGHDM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            ZUPRGHDMEntity objSelectEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                            if (objSelectEntity.Verified == true)
                            {
                                _Entity.UID_CODE = objSelectEntity.UID_CODE;
                                _Entity.UID_NAME01 = objSelectEntity.ABBR_NAME;
                            }
                            else
                            {
                            };
                        }
                        else
                        {
                        };
                    }


                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ACCESS_RT_CODE=" + _Entity.ACCESS_RT_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.ACCESS_RT_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(ZNRTCDTMEntity));
                        objRetrieveEntity.Top = 1;

                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

                        _DataPermission.TABLE_NAME = "ZNRTCDTM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "ZNRTCDTM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            ZNRTCDTMEntity objSelectEntity = (ZNRTCDTMEntity)objEntityContainer[0];
                            if (objSelectEntity.Verified == true)
                            {
                                _Entity.ACCESS_RT_CODE = objSelectEntity.ACCESS_RT_CODE;
                                _Entity.ACCESS_RT_NAME01 = objSelectEntity.ACCESS_RT_NAME01;
                            }
                            else
                            {
                            };
                        }
                        else
                        {
                        };
                    }


                    ZZTrace.Debug(ZFILE_NAME, "_Entity.PN_TP_CODE=" + _Entity.PN_TP_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
                        objRetrieveEntity.Top = 1;

                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("PN_TP_CODE", _Entity.PN_TP_CODE);

                        _DataPermission.TABLE_NAME = "PNTPCDM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "PNTPCDM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            PNTPCDMEntity objSelectEntity = (PNTPCDMEntity)objEntityContainer[0];
                            if (objSelectEntity.Verified == true)
                            {
                                _Entity.PN_TP_CODE = objSelectEntity.PN_TP_CODE;
                                _Entity.PN_TP_NAME01 = objSelectEntity.PN_TP_NAME01;
                            }
                            else
                            {
                            };
                        }
                        else
                        {
                        };
                    }

                    
                    // The add-audit and security values come from the stored row, since this
                    // method never sets them.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objUpdateEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objUpdateEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objUpdateEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objUpdateEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objUpdateEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objUpdateEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objUpdateEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objUpdateEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objUpdateEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objUpdateEntity.ZSECURITY_CODE6;

                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    // Both not-found paths give the same ACCESS_RT_CODE / DataNotFd with empty
                    // data, so the caller cannot tell an unverified row from a missing one.
                    _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", ""));
                };
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", ""));
            };
            return _Entity;
        }

        //===================================================================================
        // 지우기 
        //===================================================================================
        public UID02215AE Delete(UID02215AE _Entity)
        {
            // Deleting needs the DELETE document right, and it does not run Verify.
            if (!_DocsPermission.AccessRight("UID02215A", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02215A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";
            // Only the first missing key is reported: an empty UID_CODE returns before
            // ACCESS_RT_CODE is checked.
            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
                return _Entity;
            }
            else if (_Entity.ACCESS_RT_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(PNMSGTMEntity));
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("ACCESS_RT_CODE", _Entity.ACCESS_RT_CODE);

            // DeleteCondition narrows the lookup, so only a row it still returns can be deleted;
            // any other is reported as DataNotFd.
            _DataPermission.DeleteCondition(objCondition);
            EntityObject entity = Trans.RetrieveEntity(objRetrieveEntity);
            if (entity != null)
            {
                if (entity.Verified)
                {
                    // Only a verified row is deleted; on success the entity comes back with no
                    // exceptions and no status change.
                    Trans.DeleteEntity(entity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_RT_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }

        #endregion

        #region Options Interface
        //===================================================================================
        // 사용자 이벤트 처리
        //===================================================================================
        public UID02215AE UserDefine(XEventArgs cMethod, UID02215AE _Entity)
        {
            // No user-defined actions are handled; the entity is returned unchanged for any
            // cMethod.
            return _Entity;
        }
        #endregion
    }
}
