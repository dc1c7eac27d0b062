/*
 * Base types for tables loaded from XML text. CTableBase.LoadMonoXml parses the string with
 * Mono.Xml.SecurityParser. For each child element of the root, it asks the subclass for a new
 * record with _CreateRecord, lets the record fill itself from the element with LoadMono, and
 * stores it by RecordKey through _Insert. Loading stops at the first record that fails to parse or
 * whose key is already present. Key lookups use m_mapTable, while GetDataMap, GetSize and
 * LoadCompleted read m_vecTable, which the base _Insert does not fill.
 */
using System;
using System.Collections.Generic;


//////////////////////////////////////////////
// 테이블 데이터 인터페이스
//////////////////////////////////////////////
public class CRecordBase
{
    public CRecordBase()
    {
        m_bHasSubKey = false;
    }
    public ulong RecordKey { get { return m_RecordKey; } set { m_RecordKey = value; } }

    protected bool m_bHasSubKey = false;

    public bool HasSubKey()
    {
        return m_bHasSubKey;
    }

    protected UInt64 m_RecordKey = 0;

    /// <summary>
    /// The base version returns false, so a record type that does not override it stops LoadMonoXml
    /// at its first row.
    /// </summary>
    public virtual bool LoadMono(ref System.Security.SecurityElement attrInfo, int row, ref string _strFilePath)
    {
        return false;
    }
    public virtual bool LoadComplete()
    { 
        return true;
    }
    public virtual bool CheckData()
    { 
        return true;
    }
}

public class CTableBase
{
    public delegate void CB_Log(string log);
    string m_FilePath;
    //
    protected System.Collections.ArrayList m_vecTable = new System.Collections.ArrayList();
    protected Dictionary <UInt64, CRecordBase> m_mapTable = new Dictionary <UInt64, CRecordBase>();

    public CTableBase()
    {
    }
    /// <summary>
    /// Looks up by position in m_vecTable, not by key. With 3 entries, 0 to 2 return records, while
    /// 3 or -1 return null.
    /// </summary>
    public CRecordBase GetDataMap(int DataKey)
    {
        if (DataKey >= m_vecTable.Count || DataKey < 0)
        {
            return null;   
        }

        return (m_vecTable[DataKey] as CRecordBase);
    }
    /// <summary>
    /// The base version discards messages; override it to see the errors LoadMonoXml reports.
    /// </summary>
    public virtual void Log(String log) { }
    
    public bool LoadMonoXml(string _xml)
    {
        Mono.Xml.SecurityParser _sp = new Mono.Xml.SecurityParser();

        // XML File을 로드합니다.
        _sp.LoadXml(_xml);

        // Security Element을 가지고 옵니다.
        System.Security.SecurityElement _se = _sp.ToXml();

        // XML File을 로드하고 SecurityElement를 가지고 오는데 실패하였다면...
        if (null == _se)
        {
            Log("[LoamdMonoXML Failed!");
            return false;
        }

        // Security Element 어트리뷰트 정보를 Array로 가지고 옵니다.
        System.Collections.ArrayList _ar = _se.Children;

        // Attribute가 없으면 처리하지 않는다.(이 루틴을 진입하는 상위단에서 Attribute 정보를 강제로 넘겨주지 않는단 가정하에 에러체킹)
        if (null == _ar) return false;

        string _strFilePath = string.Empty;

        int _row = 0;
        System.Security.SecurityElement _attrInfo = null;

        int _iChildeCount = _ar.Count;
        for (int i = 0; i < _iChildeCount ; ++i)
        {
            _attrInfo = _ar[i] as System.Security.SecurityElement;
            if (_attrInfo == null)
            {
                int _hello = 0; _hello = 9;
            }
            // Subclasses must override _CreateRecord to return a new record, because its result is
            // used here without a null check.
            CRecordBase _pNewData = _CreateRecord();

            // _row is the 0-based position among the child elements. _strFilePath starts empty,
            // the record may set it, and it is used only in the duplicate-key message. Records
            // inserted before a failure stay in m_mapTable.
            if (false == _pNewData.LoadMono(ref _attrInfo, _row, ref _strFilePath))
                return false;

            if (false == _Insert(_strFilePath, _pNewData.RecordKey, ref _pNewData))
            {
                Log("[LoadXml]"+_strFilePath+"파일의 ID."+_pNewData.RecordKey+"중복.");
                return false;
            }
            ++_row;
        }
       
        return true;
    }

    /// <summary>
    /// Stops at the first record whose CheckData fails, so later records never get LoadComplete.
    /// </summary>
    bool LoadCompleted()
    {
        for(int i=0;i<m_vecTable.Count;++i)
        {
            CRecordBase _pData = (CRecordBase)m_vecTable[i];
            _pData.LoadComplete();

            if (_pData.CheckData() == false)
                return false;
        }
        return true;
    }
    
    int GetSize()
    {
        return m_vecTable.Count;
    }


    protected virtual CRecordBase _CreateRecord()
    {
        return null;
    }
    protected virtual bool _Insert(string strFilePath, UInt64 nKey, ref CRecordBase pData)
    {
        // A duplicate key returns false instead of letting Dictionary.Add throw.
        if (null != _GetRecord(nKey)) return false;
        
        m_mapTable.Add(nKey, pData);

        return true;
    }
    protected CRecordBase _GetRecord(UInt64 nKey)
    {
        if (true == m_mapTable.ContainsKey(nKey))
            return m_mapTable[nKey];
        
        return null; 
    }

    
    private bool _CutPath(ref string path)
    {
        if(path == null)
            return false;

        // Keeps the text after the last '/', so "a/b/c.xml" gives "c.xml". With no '/',
        // LastIndexOf returns -1 and Substring(0) keeps the whole path.
        int _idx = path.LastIndexOf("/");
        path = path.Substring(_idx +1);
        return true;
    }


        

}
