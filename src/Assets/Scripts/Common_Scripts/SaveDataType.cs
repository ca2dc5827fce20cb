using UnityEngine;
using Mono.Data.Sqlite;

public class SaveDataType
{
    /// <summary>
    /// Each value maps to one table name in the constructor's switch.
    /// </summary>
    public enum DataType
    {
        LoginDataType = 0x00,       //全局变量保存数据类型
        SkillDataType = 0x01,       //技能保存数据类型
        ShopDataType = 0x02,       //道具保存数据类型
        ShopSaleDataType = 0x03,       //道具活动保存数据类型
    }
    /// <summary>
    /// Row values in column order; null until the first setter call, then sized once from
    /// n_DataTagCount and reused by every setter.
    /// </summary>
    private string[] n_Data;
    /// <summary>
    /// Column count of the chosen table, taken once in the constructor and starting at zero. An
    /// empty result gives a zero-length row, on which any non-empty argument to a named setter
    /// throws an index error.
    /// </summary>
    private int n_DataTagCount;

    public SaveDataType(DataType n_DataType)
    {
        // There is no default branch, so a DataType value not listed here leaves the query null
        // when it is passed to ExecuteQuery.
        string l_SqlQuery = null;
        switch (n_DataType)
        {
            case DataType.LoginDataType:
                //全局变量保存数据类型
                l_SqlQuery = "PRAGMA table_info(LoginDB)";
                break;
            case DataType.SkillDataType:
                //技能保存数据类型
                l_SqlQuery = "PRAGMA table_info(SkillDB)";
                break;
            case DataType.ShopDataType:
                //道具保存数据类型
                l_SqlQuery = "PRAGMA table_info(ShopDB)";
                break;
            case DataType.ShopSaleDataType:
                //道具活动保存数据类型
                l_SqlQuery = "PRAGMA table_info(ShopSaleDB)";
                break;
        }
        //DataTagCount
        GameObject l_DBManager = GameObject.FindGameObjectWithTag("DBManager");
        SqliteDataReader SQLtempReader = l_DBManager.GetComponent<DBManager>().m_SQLBaseHandle.ExecuteQuery(l_SqlQuery);
        while (SQLtempReader.Read())
        {
            n_DataTagCount++;
        }

        SQLtempReader.Close();
    }

    /// <summary>
    /// Fills the LoginDB layout at indexes 0 to 5 in parameter order, and null or empty arguments
    /// leave "0" in their slot. For example, passing only Account "abc" gives
    /// "0","abc","0","0","0","0".
    /// </summary>
    public void F_SetLoginData
    (
        string Name,
        string Account,
        string PassWord,
        string Email,
        string ServiceAddress,
        string LoginCount
    )
    {
        // The array is created here so its length comes from the constructor's column count; later
        // calls reuse it and only reset its values.
        if (n_Data == null)
        {
            n_Data = new string[n_DataTagCount];
            for (int i = 0; i < n_DataTagCount; i++)
            {
                n_Data[i] = "0";
            }
        }
        else
        {
            //LogInDB数据清空
            for (int i = 0; i < n_Data.Length; i++)
            {
                n_Data.SetValue("0", i);
            }
        }
        // A null or empty argument is skipped, so "0" stands for a missing value. SetValue throws
        // if the table has fewer columns than the index written.
        if (Name != null && Name.Length != 0)
        {
            n_Data.SetValue(Name, 0);                         //Name
        }
        if (Account != null && Account.Length != 0)
        {
            n_Data.SetValue(Account, 1);                         //Account
        }
        if (PassWord != null && PassWord.Length != 0)
        {
            n_Data.SetValue(PassWord, 2);                         //PassWord
        }
        if (Email != null && Email.Length != 0)
        {
            n_Data.SetValue(Email, 3);                         //Email
        }
        if (ServiceAddress != null && ServiceAddress.Length != 0)
        {
            n_Data.SetValue(ServiceAddress, 4);                         //ServiceAddress
        }
        if (LoginCount != null && LoginCount.Length != 0)
        {
            n_Data.SetValue(LoginCount, 5);                         //LoginCount
        }
    }

    /// <summary>
    /// Fills the SkillDB layout: twelve arguments go to indexes 0 to 11 in parameter order, so
    /// Tag5ID needs at least twelve columns.
    /// </summary>
    public void F_SetSkillData
    (
        string ID,
        string NameID,
        string DescriptionID,
        string SkillType,
        string SkillEffectType,
        string Value,
        string SkillRelateCount,
        string Tag1ID,
        string Tag2ID,
        string Tag3ID,
        string Tag4ID,
        string Tag5ID
    )
    {
        // This uses the same sizing and reset as F_SetLoginData, on the same array shared by every
        // setter on this instance.
        if (n_Data == null)
        {
            n_Data = new string[n_DataTagCount];
            for (int i = 0; i < n_DataTagCount; i++)
            {
                n_Data[i] = "0";
            }
        }
        else
        {
            //SkillDB数据清空
            for (int i = 0; i < n_Data.Length; i++)
            {
                n_Data.SetValue("0", i);
            }
        }
        if (ID != null && ID.Length != 0)
        {
            n_Data.SetValue(ID, 0);                         //ID
        }
        if (NameID != null && NameID.Length != 0)
        {
            n_Data.SetValue(NameID, 1);                         //NameID
        }
        if (DescriptionID != null && DescriptionID.Length != 0)
        {
            n_Data.SetValue(DescriptionID, 2);                         //DescriptionID
        }
        if (SkillType != null && SkillType.Length != 0)
        {
            n_Data.SetValue(SkillType, 3);                         //SkillType
        }
        if (SkillEffectType != null && SkillEffectType.Length != 0)
        {
            n_Data.SetValue(SkillEffectType, 4);                         //SkillEffectType
        }
        if (Value != null && Value.Length != 0)
        {
            n_Data.SetValue(Value, 5);                         //Value
        }
        if (SkillRelateCount != null && SkillRelateCount.Length != 0)
        {
            n_Data.SetValue(SkillRelateCount, 6);                         //SkillRelateCount
        }
        if (Tag1ID != null && Tag1ID.Length != 0)
        {
            n_Data.SetValue(Tag1ID, 7);                         //Tag1ID
        }
        if (Tag2ID != null && Tag2ID.Length != 0)
        {
            n_Data.SetValue(Tag2ID, 8);                         //Tag2ID
        }
        if (Tag3ID != null && Tag3ID.Length != 0)
        {
            n_Data.SetValue(Tag3ID, 9);                         //Tag3ID
        }
        if (Tag4ID != null && Tag4ID.Length != 0)
        {
            n_Data.SetValue(Tag4ID, 10);                         //Tag4ID
        }
        if (Tag5ID != null && Tag5ID.Length != 0)
        {
            n_Data.SetValue(Tag5ID, 11);                         //Tag5ID
        }
    }

    /// <summary>
    /// Fills the ShopDB layout at indexes 0 to 9 in parameter order. NameID sits at index 2 here,
    /// not at 1 as in the skill row.
    /// </summary>
    public void F_SetShopData
    (
        string BaseID,
        string Count,
        string NameID,
        string DescriptionID,
        string Price,
        string PriceType,
        string BelongType,
        string Off,
        string Type,
        string SaleType
    )
    {
        if (n_Data == null)
        {
            n_Data = new string[n_DataTagCount];
            for (int i = 0; i < n_DataTagCount; i++)
            {
                n_Data[i] = "0";
            }
        }
        else
        {
            //ShopDB数据清空
            for (int i = 0; i < n_Data.Length; i++)
            {
                n_Data.SetValue("0", i);
            }
        }
        if (BaseID != null && BaseID.Length != 0)
        {
            n_Data.SetValue(BaseID, 0);                         //BaseID
        }
        if (Count != null && Count.Length != 0)
        {
            n_Data.SetValue(Count, 1);                         //Count
        }
        if (NameID != null && NameID.Length != 0)
        {
            n_Data.SetValue(NameID, 2);                         //NameID
        }
        if (DescriptionID != null && DescriptionID.Length != 0)
        {
            n_Data.SetValue(DescriptionID, 3);                         //DescriptionID
        }
        if (Price != null && Price.Length != 0)
        {
            n_Data.SetValue(Price, 4);                         //Price
        }
        if (PriceType != null && PriceType.Length != 0)
        {
            n_Data.SetValue(PriceType, 5);                         //PriceType
        }
        if (BelongType != null && BelongType.Length != 0)
        {
            n_Data.SetValue(BelongType, 6);                         //BelongType
        }
        if (Off != null && Off.Length != 0)
        {
            n_Data.SetValue(Off, 7);                         //Off
        }
        if (Type != null && Type.Length != 0)
        {
            n_Data.SetValue(Type, 8);                         //Type
        }
        if (SaleType != null && SaleType.Length != 0)
        {
            n_Data.SetValue(SaleType, 9);                         //SaleType
        }
    }
    
    /// <summary>
    /// Fills the ShopSaleDB layout at indexes 0 to 5. Off sits at index 2 here, unlike index 7 in
    /// the shop row.
    /// </summary>
    public void F_SetShopSaleData
    (
        string BaseID,
        string Count,
        string Off,
        string SaleType,
        string SaleItemType,
        string ChaoXID
    )
    {
        if (n_Data == null)
        {
            n_Data = new string[n_DataTagCount];
            for (int i = 0; i < n_DataTagCount; i++)
            {
                n_Data[i] = "0";
            }
        }
        else
        {
            //ShopSaleDB数据清空
            for (int i = 0; i < n_Data.Length; i++)
            {
                n_Data.SetValue("0", i);
            }
        }
        if (BaseID != null && BaseID.Length != 0)
        {
            n_Data.SetValue(BaseID, 0);                         //BaseID
        }
        if (Count != null && Count.Length != 0)
        {
            n_Data.SetValue(Count, 1);                         //Count
        }
        if (Off != null && Off.Length != 0)
        {
            n_Data.SetValue(Off, 2);                         //Off
        }
        if (SaleType != null && SaleType.Length != 0)
        {
            n_Data.SetValue(SaleType, 3);                         //SaleType
        }
        if (SaleItemType != null && SaleItemType.Length != 0)
        {
            n_Data.SetValue(SaleItemType, 4);                         //SaleItemType
        }
        if (ChaoXID != null && ChaoXID.Length != 0)
        {
            n_Data.SetValue(ChaoXID, 5);                         //ChaoXID
        }
    }

    /// <summary>
    /// Copies a whole row by position after resetting it to "0". Unlike the named setters, it
    /// copies null or empty items as they are, and Items itself must not be null because its Length
    /// is read. For example, with 6 columns, 8 items drop items 6 and 7, and 3 items leave slots 3
    /// to 5 at "0".
    /// </summary>
    public void F_SetAllData(string[] Items)
    {
        if (n_Data == null)
        {
            n_Data = new string[n_DataTagCount];
            for (int i = 0; i < n_DataTagCount; i++)
            {
                n_Data[i] = "0";
            }
        }
        else
        {
            //数据清空
            for (int i = 0; i < n_Data.Length; i++)
            {
                n_Data.SetValue("0", i);
            }
        }

        for (int i = 0; i < Items.Length; i++)
        {
            // The bound check stops a longer input from writing past the column count.
            if (i < n_Data.Length)
            {
                n_Data.SetValue(Items[i], i);
            }
        }
    }

    /// <summary>
    /// Returns the internal array, not a copy. Caller changes show up in this instance, and the
    /// next setter call overwrites what the caller holds. The result is null before any setter has
    /// run.
    /// </summary>
    public string[] F_GetData()
    {
        return n_Data;
    }

}
