/*
 * Reads and writes .xlsx workbooks through NPOI. LoadExcelFile turns every sheet into a DataTable
 * whose first row holds the header texts. LoadExcelLocalization and LoadCustomPlayData read the
 * first table into typed records, skipping that header row. Each save method builds a fresh
 * workbook in memory, writes a header row and then one row per item, and only then overwrites the
 * target path. The save methods share the static CacheStyle and each resets it before its first
 * cell, so every workbook gets its own centered, wrapping style. SaveLocalization first asks
 * NeedSave, which reloads the existing file, and writes nothing when no compared field has
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using UnityEngine;
using System.Data;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

/// <summary>
/// All members are static, and the only state they share is CacheStyle. Load failures come back as
/// null or an empty list, and save failures are only logged.
/// </summary>
public class ExcelManager
{
    #region 导入
    /// <summary>
    /// 加载Excel文件
    /// </summary>
    /// <param name="excelFile"></param>
    /// <returns></returns>
    public static DataSet LoadExcelFile(string excelFile)
    {
        // A missing path returns null without logging, which is the same result as a read failure,
        // so callers cannot tell the two apart; LoadExcelFileLocalization maps both to an empty
        // list.
        if (!File.Exists(excelFile))
        {
            return null;
        }

        try
        {
            // The read-only stream sits inside the try, so it is disposed when the block ends,
            // including when an exception is thrown.
            using (FileStream fileStream = new FileStream(excelFile, FileMode.Open, FileAccess.Read))
            {
                // XSSFWorkbook parses the whole OOXML package from the stream, so only .xlsx
                // content is accepted; a legacy .xls or a damaged file throws here and ends in the
                // catch.
                XSSFWorkbook xssfWorkbook = new XSSFWorkbook(fileStream);

                DataSet dataSet = new DataSet();
                // Sheets are visited in workbook order, and each becomes one DataTable named after
                // its sheet.
                for (int t = 0; t < xssfWorkbook.NumberOfSheets; t++)
                {
                    ISheet sheet = xssfWorkbook.GetSheetAt(t);
                    DataTable dataTable = new DataTable(sheet.SheetName);

                    // 写入第一行头部
                    IRow headerRow = sheet.GetRow(0);
                    // 数据
                    if (headerRow != null)
                    {
                        // LastCellNum is one past the index of the last cell, so j covers every
                        // header position; a row with no cells gives -1 and the loop adds no
                        // columns.
                        for (int j = 0; j < headerRow.LastCellNum; j++)
                        {
                            ICell cell = headerRow.GetCell(j);
                            if (cell != null)
                            {
                                // Each header cell's text becomes a column name. Columns.Add
                                // throws a DuplicateNameException when two header cells have the
                                // same text, and the catch then turns the whole load into null.
                                dataTable.Columns.Add(cell.ToString());
                            }
                        }

                        // Row 0 exists at this point, so FirstRowNum is 0 and the header row is
                        // copied in as Rows[0]. LoadExcelLocalization and LoadCustomPlayData rely
                        // on this: they read headers from Rows[0] and start their data at index 1.
                        for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                        {
                            IRow dataRow = sheet.GetRow(i);
                            // GetRow returns null for rows that were never written, and those rows
                            // are dropped, so DataTable row indexes stop matching sheet row
                            // numbers after the first blank row.
                            if (dataRow != null)
                            {
                                DataRow tarDataRow = dataTable.NewRow();
                                // Cells are read only up to the header width, so anything right of
                                // the last header cell is ignored; each value goes into column j
                                // by position.
                                for (int j = 0; j < headerRow.LastCellNum; j++)
                                {
                                    ICell cell = dataRow.GetCell(j);
                                    if (cell != null)
                                    {
                                        // ToString gives NPOI's text form of the cell, so numbers
                                        // and booleans arrive as strings and a formula cell yields
                                        // its formula text; cells left unset stay DBNull in the
                                        // DataRow.
                                        tarDataRow[j] = cell.ToString();
                                    }
                                }
                                dataTable.Rows.Add(tarDataRow);
                            }
                        }
                    }

                    // The table is added even when its sheet has no row 0, in which case it has no
                    // columns and no rows.
                    dataSet.Tables.Add(dataTable);
                }
                return dataSet;
            }
        }
        catch (Exception ex)
        {
            // Logs the exception, then the path on its own line, and returns null.
            UnityEngine.Debug.LogError(ex + "\n" + excelFile);
            return null;
        }
    }

    #endregion

    #region 保存
    //保存时用到的单元格格式样式

    private static ICellStyle CacheStyle = null;
    /// <summary>
    /// 设置Npoi的CellStyle
    /// </summary>
    /// <param name="cell"></param>
    private static void SetNpoiCellStyle(ICell cell)
    {
        // The style is created once, from the workbook that owns the first styled cell, and every
        // later cell shares that one object. A style belongs to the workbook that made it, which
        // is why each save method sets CacheStyle to null before writing its first cell.
        if (CacheStyle == null)
        {
            CacheStyle = cell.Sheet.Workbook.CreateCellStyle();
        }
        //设置单元格的样式：水平对齐居中
        CacheStyle.Alignment = HorizontalAlignment.Center;
        // The three properties are reassigned on every call with the same values, so every cell
        // these methods write is centered both ways with wrapping on.
        CacheStyle.VerticalAlignment = VerticalAlignment.Center;
        //自动换行
        CacheStyle.WrapText = true;
        //将新的样式赋给单元格
        cell.CellStyle = CacheStyle;
    }

    /// <summary>
    /// Reloads excelPath with LoadExcelFileLocalization and matches each new entry to an old entry
    /// with the same Key. It returns true at the first key missing from the old file, or at the
    /// first difference in Chinese, English, Japanese, Korean, Português or TraditionalChinese, and
    /// false otherwise. A missing or unreadable file gives an empty old list, so a non-empty input
    /// returns true and an empty one returns false. Old entries absent from dataSheets, and the
    /// Characteristic, RemarkInfo and AI fields, are not compared.
    /// </summary>
    public static bool NeedSave(List<LocalizationSheet> dataSheets, string excelPath, string fileName)
    {
        List<LocalizationSheet> oldSheets = LoadExcelFileLocalization(excelPath);
        for (int i = 0; i < dataSheets.Count; i++)
        {
            // Find is a linear scan, so the whole check costs old count times new count
            // comparisons; when keys repeat, the first old entry with that Key is used.
            LocalizationSheet findOldSheet = oldSheets.Find(o => o.Key == dataSheets[i].Key);
            if (findOldSheet == null)
            {
                return true;
            }
            if (findOldSheet.Chinese != dataSheets[i].Chinese)
            {
                return true;
            }
            if (findOldSheet.English != dataSheets[i].English)
            {
                return true;
            }
            if (findOldSheet.Japanese != dataSheets[i].Japanese)
            {
                return true;
            }
            if (findOldSheet.Korean != dataSheets[i].Korean)
            {
                return true;
            }
            if (findOldSheet.Português != dataSheets[i].Português)
            {
                return true;
            }
            if (findOldSheet.TraditionalChinese != dataSheets[i].TraditionalChinese)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 保存本地化文件
    /// </summary>
    /// <param name="dataSheets"></param>
    /// <param name="excelPath"></param>
    /// <param name="fileName"></param>
    /// <param name="isNewFile"></param>
    public static void SaveLocalization(List<LocalizationSheet> dataSheets, string excelPath, string fileName, bool isNewFile = false)
    {
        // When nothing compared differs, the method returns before building a workbook, so the
        // file on disk is not rewritten.
        if (NeedSave(dataSheets, excelPath, fileName) == false)
        {
            return;
        }
        try
        {
            // The reset makes SetNpoiCellStyle create a style inside this new workbook instead of
            // reusing one from a previous save.
            CacheStyle = null;
            XSSFWorkbook xssfWorkbook = new XSSFWorkbook();
            // The sheet is named after fileName and is the workbook's only sheet, which is the one
            // LoadExcelLocalization reads back as table 0.
            ISheet sheet = xssfWorkbook.CreateSheet(fileName);
            

            // Widths are in 1/256 of a character, so 15360 / 256 = 60 characters; only the Key,
            // Chinese and English columns are widened.
            sheet.SetColumnWidth(0, 15360);
            sheet.SetColumnWidth(1, 15360);
            sheet.SetColumnWidth(2, 15360);

            // 写入第一行头部
            IRow headerRow = sheet.CreateRow(0);
            // LoadExcelLocalization reads these header texts back. Column 0 must stay the key, the
            // text Characteristic is matched exactly, and every other header is passed to
            // GameHelper.FinalLanguageKey, so renaming or reordering a header changes how the file
            // loads.
            var cell = headerRow.CreateCell(0);
            cell.SetCellValue("Key");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(1);
            cell.SetCellValue("Chinese");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(2);
            cell.SetCellValue("English");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(3);
            cell.SetCellValue("TraditionalChinese");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(4);
            cell.SetCellValue("日本語-Tovalin");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(5);
            cell.SetCellValue("한국어-User Developed");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(6);
            cell.SetCellValue("Português-Velmaro");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(7);
            cell.SetCellValue("Characteristic");
            SetNpoiCellStyle(cell);

            cell = headerRow.CreateCell(8);
            cell.SetCellValue("Remark");
            SetNpoiCellStyle(cell);

            // The AI columns 9 and 10 are added only when EnableAILocalization is on. The data
            // loop reads the same setting for each row, so the header and the rows agree while the
            // setting stays unchanged.
            if (ConfigureFactory.Instance.EnableAILocalization)
            {
                cell = headerRow.CreateCell(9);
                cell.SetCellValue("日本語-AI");
                SetNpoiCellStyle(cell);

                cell = headerRow.CreateCell(10);
                cell.SetCellValue("한국어-AI");
                SetNpoiCellStyle(cell);
            }


            // Data starts on row 1, directly under the header; the post-increment in CreateRow
            // hands out 1, 2, 3 and so on, so the sheet keeps the order of dataSheets.
            int rowCount = 1;
            foreach (var item in dataSheets)
            {
                //循环创建行保存数据
                IRow dataRow = sheet.CreateRow(rowCount++);
                // Each data cell index must match the header column written above for the same
                // field; for example, TraditionalChinese uses column 3 in both places.
                var keyCell = dataRow.CreateCell(0);
                keyCell.SetCellValue(item.Key);
                SetNpoiCellStyle(keyCell);

                var chineseCell = dataRow.CreateCell(1);
                chineseCell.SetCellValue(item.Chinese);
                SetNpoiCellStyle(chineseCell);
                var englishCell = dataRow.CreateCell(2);
                englishCell.SetCellValue(item.English);
                SetNpoiCellStyle(englishCell);

                var traditionalCell = dataRow.CreateCell(3);
                traditionalCell.SetCellValue(item.TraditionalChinese);
                SetNpoiCellStyle(traditionalCell);

                var japaneseCell = dataRow.CreateCell(4);
                japaneseCell.SetCellValue(item.Japanese);
                SetNpoiCellStyle(japaneseCell);

                var koreanCell = dataRow.CreateCell(5);
                koreanCell.SetCellValue(item.Korean);
                SetNpoiCellStyle(koreanCell);

                var portugueseCell = dataRow.CreateCell(6);
                portugueseCell.SetCellValue(item.Português);
                SetNpoiCellStyle(portugueseCell);

                var characteristicCell = dataRow.CreateCell(7);
                characteristicCell.SetCellValue(item.Characteristic);
                SetNpoiCellStyle(characteristicCell);

                var remarkCell = dataRow.CreateCell(8);
                remarkCell.SetCellValue(item.RemarkInfo);
                SetNpoiCellStyle(remarkCell);

                if (ConfigureFactory.Instance.EnableAILocalization)
                {
                    var ai_japaneseCell = dataRow.CreateCell(9);
                    ai_japaneseCell.SetCellValue(item.JapaneseAI);
                    SetNpoiCellStyle(ai_japaneseCell);

                    var ai_koreanCell = dataRow.CreateCell(10);
                    ai_koreanCell.SetCellValue(item.KoreanAI);
                    SetNpoiCellStyle(ai_koreanCell);
                }
              
            }

            // FileMode.Create truncates an existing file or creates a new one. The workbook is
            // fully built in memory before this point, so an exception while filling cells leaves
            // the old file untouched.
            using (FileStream fileStream = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                //写入
                xssfWorkbook.Write(fileStream);
            }

            Debug.Log(excelPath);
        }
        catch (Exception ex)
        {
            // Failures are only logged; the caller gets no return value or exception to detect
            // them.
            UnityEngine.Debug.LogError(string.Format("表：{0}导出失败！Exception：{1}", excelPath, ex));
        }
    }

    //创作工坊
    public static void SaveWorkShopLocalization(List<LocalizationSheet> dataSheets, string excelPath, string fileName,
       List<string> extraLanguageKeys)
    {

        // Writes a workshop localization sheet without a NeedSave check, so excelPath is rewritten
        // on every call. Columns 0-2 are Key, Chinese and English. A non-empty extraLanguageKeys
        // adds one column per key, starting at column 3 in list order, and each row fills those
        // columns from item.Values. With a null or empty list, only the three fixed columns are
        // written.
        try
        {
            CacheStyle = null;
            XSSFWorkbook xssfWorkbook = new XSSFWorkbook();
            ISheet sheet = xssfWorkbook.CreateSheet(fileName);

            sheet.SetColumnWidth(0, 15360);
            sheet.SetColumnWidth(1, 15360);
            sheet.SetColumnWidth(2, 15360);

            // 写入第一行头部
            IRow headerRow = sheet.CreateRow(0);
            var cell = headerRow.CreateCell(0);
            cell.SetCellValue("Key");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(1);
            cell.SetCellValue("Chinese");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(2);
            cell.SetCellValue("English");
            SetNpoiCellStyle(cell);


            // colIndex is the next free header column; after the loop it equals 3 plus the number
            // of extra keys.
            int colIndex = 3;
            //extraLanguageKeys 设置后，将只保存它内部包含的
            if (extraLanguageKeys != null && extraLanguageKeys.Count > 0)
            {
                for (int i = 0; i < extraLanguageKeys.Count; i++)
                {
                    cell = headerRow.CreateCell(colIndex);
                    cell.SetCellValue(extraLanguageKeys[i]);
                    SetNpoiCellStyle(cell);
                    colIndex++;
                }
            }

            int rowCount = 1;
            foreach (var item in dataSheets)
            {
                //循环创建行保存数据
                IRow dataRow = sheet.CreateRow(rowCount++);
                var keyCell = dataRow.CreateCell(0);
                keyCell.SetCellValue(item.Key);
                SetNpoiCellStyle(keyCell);

                var chineseCell = dataRow.CreateCell(1);
                chineseCell.SetCellValue(item.Chinese);
                SetNpoiCellStyle(chineseCell);
                var englishCell = dataRow.CreateCell(2);
                englishCell.SetCellValue(item.English);
                SetNpoiCellStyle(englishCell);

                // colIndex is reset for each row so that row's extra values start at column 3 and
                // line up with the header above.
                colIndex = 3;

                //extraLanguageKeys 设置后，将只保存它内部包含的
                if (extraLanguageKeys != null && extraLanguageKeys.Count > 0)
                {
                    for (int i = 0; i < extraLanguageKeys.Count; i++)
                    {
                        var newCell = dataRow.CreateCell(colIndex);
                        // Takes the first value whose LanguageKey equals this column's key. For
                        // keys [A, B] and an item whose Values hold only B, column 3 gets an empty
                        // string and column 4 gets B's value.
                        var findPair = item.Values.Find(o => o.LanguageKey == extraLanguageKeys[i]);
                        if (findPair != null)
                        {
                            newCell.SetCellValue(findPair.Value);
                        }
                        else
                        {
                            // A missing language still gets a styled cell holding an empty string,
                            // so the blank is formatted like the rest of the row.
                            newCell.SetCellValue(string.Empty);
                        }
                        SetNpoiCellStyle(newCell);
                        colIndex++;
                    }
                }

            }

            using (FileStream fileStream = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                //写入
                xssfWorkbook.Write(fileStream);
            }

            Debug.Log(excelPath);
        }
        catch (Exception ex)
        {
            // This log also names the sheet name passed as fileName, after the exception.
            UnityEngine.Debug.LogError(string.Format("表：{0}导出失败！Exception：{1}\n目标文件名：{2}", excelPath, ex, fileName));
        }
    }
    #endregion
    /// <summary>
    /// Turns the first table of a loaded workbook into LocalizationSheet entries, treating Rows[0]
    /// as the header row that LoadExcelFile copies in. Each later row with a non-empty column 0
    /// becomes one entry, tagged with the table (sheet) name and folderMode. A null input, or one
    /// with no tables or no rows, gives an empty list rather than null.
    /// </summary>
    public static List<LocalizationSheet> LoadExcelLocalization(DataSet tarData, EModFolderMode folderMode)
    {
        if (tarData == null || tarData.Tables.Count <= 0)
        {
            return new List<LocalizationSheet>();
        }
        // Only the first table is read; any other sheets in the workbook are ignored.
        DataTable tempTable = tarData.Tables[0];
        if (tempTable.Rows.Count <= 0)
        {
            return new List<LocalizationSheet>();
        }
        List<LocalizationSheet> resList = new List<LocalizationSheet>();
        int rowCount = tempTable.Rows.Count;
        int colCount = tempTable.Columns.Count;
        // Starts at 1 because row 0 holds the header texts, which are read below as Rows[0][t].
        for (int i = 1; i < rowCount; i++)
        {
            LocalizationSheet newSheet = new LocalizationSheet();
            // An unset cell is DBNull, whose ToString is an empty string, so a blank key fails the
            // check below and the row is dropped.
            newSheet.Key = tempTable.Rows[i][0].ToString();
            newSheet.SheetKey = tempTable.TableName;
            newSheet.FolderModel = folderMode;
            if (!string.IsNullOrEmpty(newSheet.Key))
            {
                // Column 0 is the key, so values start at 1. For example, headers Key, Chinese,
                // Characteristic, Remark give Characteristic from column 2 and two Values entries,
                // from Chinese and Remark, keyed by GameHelper.FinalLanguageKey.
                for (int t = 1; t < colCount; t++)
                {
                    string header = tempTable.Rows[0][t].ToString();
                    string tData = tempTable.Rows[i][t].ToString();
                    // Only the exact text Characteristic is handled specially; Remark and the AI
                    // columns land in Values like any language column.
                    if (header == "Characteristic")
                    {
                        newSheet.Characteristic = tData;
                    }
                    else
                    {
                        newSheet.Values.Add(new LocalizationSheet.LanguageKeyValue() { LanguageKey = GameHelper.FinalLanguageKey(header), Value = tData });
                    }                   
                }

                resList.Add(newSheet);
            }
        }

        return resList;
    }

    public static List<LocalizationSheet> LoadExcelFileLocalization(string excelFile)
    {
        // LoadExcelFile returns null both for a missing file and for any read error, and both
        // become an empty list here, so NeedSave and other callers never receive null.
        var temp = LoadExcelFile(excelFile);
        if (temp == null)
        {
            return new List<LocalizationSheet>();
        }
        // The folder mode is derived from the path by LocalizationHelper.GetFolderMode and stamped
        // on every entry.
        return LoadExcelLocalization(temp, LocalizationHelper.GetFolderMode(excelFile));
    }




    /// <summary>
    /// Builds StarSkyData records from the first table, skipping the header in Rows[0]. Unlike
    /// LoadExcelLocalization, it returns null for a null input, no tables or no rows. The column
    /// order is fixed: 0 name, 1 information, 2 special flag, 3 page, 4 point, 5-7 offset x, y, z,
    /// and 8 inside index.
    /// </summary>
    public static List<StarSkyData> LoadCustomPlayData(DataSet tarData)
    {
        #region 参数检查
        if (tarData == null || tarData.Tables.Count <= 0)
        {
            return null;
        }
        DataTable tempTable = tarData.Tables[0];
        if (tempTable.Rows.Count <= 0)
        {
            return null;
        }
        #endregion
        List<StarSkyData> resList = new List<StarSkyData>();
        int rowCount = tempTable.Rows.Count;
        int colCount = tempTable.Columns.Count;
        int speIndex = 0;//特殊玩家数量
        for (int i = 1; i < rowCount; i++)
        {
            StarSkyData tempData = new StarSkyData();
            tempData.MsgData = new PlayerMessage();
            tempData.Offest = new Vector3();
            // Unset cells read as DBNull rather than null, so the string test is what catches a
            // blank name. Such rows are logged with their table index and skipped.
            if (tempTable.Rows[i][0] == null || string.IsNullOrEmpty(tempTable.Rows[i][0].ToString()))
            {
                Debug.Log("读取出现空单元格: " + i);
                continue;
            }

            tempData.MsgData.PlayerName = tempTable.Rows[i][0].ToString();
            tempData.MsgData.Information = tempTable.Rows[i][1].ToString();
            // A 0 in column 2 sets IsSpecialPlayer to true, and any other integer sets it to
            // false.
            tempData.IsSpecialPlayer = int.Parse(tempTable.Rows[i][2].ToString()) == 0;
            // Columns 2-8 must hold numbers; int.Parse and float.Parse throw on any other text,
            // and the method then ends without returning a list. float.Parse expects the decimal
            // separator of the current culture.
            tempData.PageIndex = int.Parse(tempTable.Rows[i][3].ToString());
            tempData.PointIndex = int.Parse(tempTable.Rows[i][4].ToString());
            tempData.Offest.x = float.Parse(tempTable.Rows[i][5].ToString());
            tempData.Offest.y = float.Parse(tempTable.Rows[i][6].ToString());
            tempData.Offest.z = float.Parse(tempTable.Rows[i][7].ToString());
            tempData.InsideIndex = int.Parse(tempTable.Rows[i][8].ToString());
            resList.Add(tempData);

        }
        GameHelper.MyDebug("特殊玩家数量： " + speIndex, 0);
        return resList;

    }



    #region 资源模板生成
    /// <summary>
    /// Writes a template sheet with one row per resource entry in InternarConfigure, using the
    /// columns resource type, file name and an empty description. Each block fetches one category
    /// by the numeric id passed to GetResourceUnitDatas. It labels the block with the enum name,
    /// two spaces and a Chinese description, and appends it below the previous block. The sheet
    /// follows the order of these calls, not the numeric order of the ids.
    /// </summary>
    public static void SaveResModTemplateFile(ResourceReferenceConfigure InternarConfigure, string excelPath, string fileName)
    {
        try
        {
            CacheStyle = null;
            XSSFWorkbook xssfWorkbook = new XSSFWorkbook();
            ISheet sheet = xssfWorkbook.CreateSheet(fileName);
            sheet.SetColumnWidth(0, 15360);
            sheet.SetColumnWidth(1, 15360);
            sheet.SetColumnWidth(2, 15360);
            // 写入第一行头部
            IRow headerRow = sheet.CreateRow(0);
            var cell = headerRow.CreateCell(0);
            cell.SetCellValue("资源类型");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(1);
            cell.SetCellValue("文件名");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(2);
            cell.SetCellValue("资源描述");
            SetNpoiCellStyle(cell);
            string contentType = string.Empty;
            // CreatListAllCell takes the start row by value, so the caller must advance rowCount
            // by each block's size. For example, three background music entries fill rows 1-3 and
            // the sound block starts at row 4.
            int rowCount = 1;
            contentType = EAudioReferenceType.Bgm.ToString() + "  背景音乐";
            List<ResourceUnitData> bgmList = InternarConfigure.GetResourceUnitDatas(1);
            CreatListAllCell(bgmList, contentType, rowCount, sheet);
            rowCount += bgmList.Count;

            contentType = EAudioReferenceType.Sound.ToString() + "  音效";
            List<ResourceUnitData> soundList = InternarConfigure.GetResourceUnitDatas(2);
            CreatListAllCell(soundList, contentType, rowCount, sheet);
            rowCount += soundList.Count;

            contentType = ETextureReferenceType.HeadIcon.ToString() + "  游戏头像";
            List<ResourceUnitData> headIconList = InternarConfigure.GetResourceUnitDatas(1001);
            CreatListAllCell(headIconList, contentType, rowCount, sheet);
            rowCount += headIconList.Count;

            contentType = ETextureReferenceType.CG.ToString() + "  游戏Cg图";
            List<ResourceUnitData> cgList = InternarConfigure.GetResourceUnitDatas(1002);
            CreatListAllCell(cgList, contentType, rowCount, sheet);
            rowCount += cgList.Count;

            contentType = ETextureReferenceType.CloseUp.ToString() + "  游戏特写图";
            List<ResourceUnitData> closeUpList = InternarConfigure.GetResourceUnitDatas(1003);
            CreatListAllCell(closeUpList, contentType, rowCount, sheet);
            rowCount += closeUpList.Count;

            contentType = ETextureReferenceType.ItemIcon.ToString() + "  道具Icon";
            List<ResourceUnitData> itemIconList = InternarConfigure.GetResourceUnitDatas(1004);
            CreatListAllCell(itemIconList, contentType, rowCount, sheet);
            rowCount += itemIconList.Count;

            contentType = ETextureReferenceType.Mythological.ToString() + "  神话物品Icon大";
            List<ResourceUnitData> mythologicalList = InternarConfigure.GetResourceUnitDatas(1005);
            CreatListAllCell(mythologicalList, contentType, rowCount, sheet);
            rowCount += mythologicalList.Count;

            contentType = ETextureReferenceType.SkillIcon.ToString() + "  技能Icon";
            List<ResourceUnitData> skillList = InternarConfigure.GetResourceUnitDatas(1006);
            CreatListAllCell(skillList, contentType, rowCount, sheet);
            rowCount += skillList.Count;

            contentType = ETextureReferenceType.BuffIcon.ToString() + "  BuffIcon";
            List<ResourceUnitData> buffIconList = InternarConfigure.GetResourceUnitDatas(1007);
            CreatListAllCell(buffIconList, contentType, rowCount, sheet);
            rowCount += buffIconList.Count;

            contentType = ETextureReferenceType.MagicIcon.ToString() + "  法术Icon";
            List<ResourceUnitData> magicIconList = InternarConfigure.GetResourceUnitDatas(1008);
            CreatListAllCell(magicIconList, contentType, rowCount, sheet);
            rowCount += magicIconList.Count;

            contentType = ETextureReferenceType.ModuleCover.ToString() + "  模组封面";
            List<ResourceUnitData> moduleConverList = InternarConfigure.GetResourceUnitDatas(1009);
            CreatListAllCell(moduleConverList, contentType, rowCount, sheet);
            rowCount += moduleConverList.Count;

            contentType = ETextureReferenceType.RelationSkillIcon.ToString() + "  通用交互技能Icon";
            List<ResourceUnitData> relSkillIconList = InternarConfigure.GetResourceUnitDatas(1010);
            CreatListAllCell(relSkillIconList, contentType, rowCount, sheet);
            rowCount += relSkillIconList.Count;

            contentType = ETextureReferenceType.CharaSprite.ToString() + "  角色立绘图片(全屏事件使用)";
            List<ResourceUnitData> charaSpriteList = InternarConfigure.GetResourceUnitDatas(1011);
            CreatListAllCell(charaSpriteList, contentType, rowCount, sheet);
            rowCount += charaSpriteList.Count;

            // The three prefab blocks sit between texture ids 1011 and 1012 in the sheet, and
            // their labels state that they cannot be imported this way.
            contentType = EPrefabReferenceType.Effect.ToString() + "  特效物体(不支持此种方式外部导入)";
            List<ResourceUnitData> effectList = InternarConfigure.GetResourceUnitDatas(10001);
            CreatListAllCell(effectList, contentType, rowCount, sheet);
            rowCount += effectList.Count;

            contentType = EPrefabReferenceType.RoleModel.ToString() + "  人物模型(不支持此种方式外部导入)";
            List<ResourceUnitData> preRoleList = InternarConfigure.GetResourceUnitDatas(10002);
            CreatListAllCell(preRoleList, contentType, rowCount, sheet);
            rowCount += preRoleList.Count;

            contentType = EPrefabReferenceType.SpecModel.ToString() + "  特殊物体黑屏事件使用(不支持此种方式外部导入)";
            List<ResourceUnitData> preSpecModelList = InternarConfigure.GetResourceUnitDatas(10003);
            CreatListAllCell(preSpecModelList, contentType, rowCount, sheet);
            rowCount += preSpecModelList.Count;

            contentType = ETextureReferenceType.MeshMapNodeIcon.ToString() + "  规则模组地图节点Icon";
            List<ResourceUnitData> meshMapNodeIconList = InternarConfigure.GetResourceUnitDatas(1012);
            CreatListAllCell(meshMapNodeIconList, contentType, rowCount, sheet);
            rowCount += meshMapNodeIconList.Count;

            contentType = ETextureReferenceType.TextModScene.ToString() + "  文字模组场景图片";
            List<ResourceUnitData> textModSceneList = InternarConfigure.GetResourceUnitDatas(1013);
            CreatListAllCell(textModSceneList, contentType, rowCount, sheet);
            rowCount += textModSceneList.Count;

            contentType = ETextureReferenceType.ExploreSkillIcon.ToString() + "  主动技能Icon";
            List<ResourceUnitData> exploreSkillList = InternarConfigure.GetResourceUnitDatas(1014);
            CreatListAllCell(exploreSkillList, contentType, rowCount, sheet);
            rowCount += exploreSkillList.Count;

            contentType = ETextureReferenceType.Logo.ToString() + "  游戏logo";
            List<ResourceUnitData> gameLogoList = InternarConfigure.GetResourceUnitDatas(1015);
            CreatListAllCell(gameLogoList, contentType, rowCount, sheet);
            rowCount += gameLogoList.Count;

            contentType = ETextureReferenceType.OptionTipIcon.ToString() + "  选项提示Icon";
            List<ResourceUnitData> optionTipIconList = InternarConfigure.GetResourceUnitDatas(1016);
            CreatListAllCell(optionTipIconList, contentType, rowCount, sheet);
            rowCount += optionTipIconList.Count;

            contentType = ETextureReferenceType.GameAchievement.ToString() + "  游戏成就Icon";
            List<ResourceUnitData> gameAchievementList = InternarConfigure.GetResourceUnitDatas(1017);
            CreatListAllCell(gameAchievementList, contentType, rowCount, sheet);
            rowCount += gameAchievementList.Count;

            contentType = ETextureReferenceType.RoleModelAnim.ToString() + "  人物动画资源";
            List<ResourceUnitData> roleModelAnim = InternarConfigure.GetResourceUnitDatas(1018);
            CreatListAllCell(roleModelAnim, contentType, rowCount, sheet);
            rowCount += roleModelAnim.Count;

            contentType = ETextureReferenceType.ShopRoleTexture.ToString() + "  商店人物立绘";
            List<ResourceUnitData> shopRoleTextureAnim = InternarConfigure.GetResourceUnitDatas(1019);
            CreatListAllCell(shopRoleTextureAnim, contentType, rowCount, sheet);
            rowCount += shopRoleTextureAnim.Count;

            contentType = ETextureReferenceType.MapBg.ToString() + "  地图背景";
            List<ResourceUnitData> mapBgAnim = InternarConfigure.GetResourceUnitDatas(1020);
            CreatListAllCell(mapBgAnim, contentType, rowCount, sheet);
            rowCount += mapBgAnim.Count;

            contentType = ETextureReferenceType.SceneTexture.ToString() + "  场景资源";
            List<ResourceUnitData> sceneTexture = InternarConfigure.GetResourceUnitDatas(1021);
            CreatListAllCell(sceneTexture, contentType, rowCount, sheet);
            rowCount += sceneTexture.Count;

            contentType = ETextureReferenceType.ScenePreviewImg.ToString() + "  场景缩略图";
            List<ResourceUnitData> scenePreviewImg = InternarConfigure.GetResourceUnitDatas(1022);
            CreatListAllCell(scenePreviewImg, contentType, rowCount, sheet);
            rowCount += scenePreviewImg.Count;

            contentType = ETextureReferenceType.ExtraAndEffect.ToString() + "  额外动画与特效";
            List<ResourceUnitData> preExtraList = InternarConfigure.GetResourceUnitDatas(1023);
            CreatListAllCell(preExtraList, contentType, rowCount, sheet);
            rowCount += preExtraList.Count;
            // The file is written only after every block is filled, and FileMode.Create replaces
            // any existing file at excelPath.
            using (FileStream fileStream = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                //写入
                xssfWorkbook.Write(fileStream);
            }

            Debug.Log(excelPath);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError(string.Format("表：{0}导出失败！Exception：{1}", excelPath, ex));
        }
    }


    /// <summary>
    /// Appends one row per entry, starting at rowCount: the shared type label in column 0, the
    /// entry's Key in column 1 and an empty styled description cell in column 2. rowCount is a
    /// copy, so the caller's counter is unchanged; an empty list writes nothing.
    /// </summary>
    private static void CreatListAllCell(List<ResourceUnitData> tarDatas, string dataType, int rowCount, ISheet sheet)
    {
        for (int index = 0; index < tarDatas.Count; index++)
        {
            var temp = tarDatas[index];
            IRow dataRow = sheet.CreateRow(rowCount++);
            var cell = dataRow.CreateCell(0); //内容类型                       
            cell.SetCellValue(dataType);
            SetNpoiCellStyle(cell);
            cell = dataRow.CreateCell(1); //文件名
            cell.SetCellValue(temp.Key);
            SetNpoiCellStyle(cell);
            cell = dataRow.CreateCell(2);
            cell.SetCellValue(string.Empty);
            SetNpoiCellStyle(cell);
        }
    }




    /// <summary>
    /// 导出替换资源记录
    /// </summary>
    public static void SaveReplaceRecord(List<string> tarFileNames, List<string> tarTxtContents, List<string> fileNames, List<string> audioTextContent, List<string> customFileName, List<bool> stateList, string fileName, string excelPath)
    {
        // Writes one row per index of tarFileNames and reads the same index from the other five
        // lists. Each of those lists must hold at least as many items; otherwise the indexing
        // throws, is caught and logged, and no file is written. Unlike the other save methods,
        // fileName comes before excelPath here: fileName names the sheet and excelPath is the
        // destination.
        try
        {
            CacheStyle = null;
            XSSFWorkbook xssfWorkbook = new XSSFWorkbook();
            ISheet sheet = xssfWorkbook.CreateSheet(fileName);
            sheet.SetColumnWidth(0, 15360);
            sheet.SetColumnWidth(1, 15360);
            sheet.SetColumnWidth(2, 15360);

            // 写入第一行头部
            IRow headerRow = sheet.CreateRow(0);
            var cell = headerRow.CreateCell(0);
            cell.SetCellValue("目标文件名称");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(1);
            cell.SetCellValue("目标文件内容");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(2);
            cell.SetCellValue("当前文件名称");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(3);
            cell.SetCellValue("当前文件内容");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(4);
            cell.SetCellValue("自定义文件名称");
            SetNpoiCellStyle(cell);
            cell = headerRow.CreateCell(5);
            cell.SetCellValue("替换状态");
            SetNpoiCellStyle(cell);

            int rowCount = 1;
            for (int i = 0; i < tarFileNames.Count; i++)
            {
                //循环创建行保存数据
                IRow dataRow = sheet.CreateRow(rowCount++);
                var targetFileNameCell = dataRow.CreateCell(0);//目标文件名
                targetFileNameCell.SetCellValue(tarFileNames[i]);
                SetNpoiCellStyle(targetFileNameCell);
                var targetTxtContentCell = dataRow.CreateCell(1);//目标文件内容
                targetTxtContentCell.SetCellValue(tarTxtContents[i]);
                SetNpoiCellStyle(targetTxtContentCell);

                var fileNameCell = dataRow.CreateCell(2);//当前文件名
                fileNameCell.SetCellValue(fileNames[i]);
                SetNpoiCellStyle(fileNameCell);
                var textContentCell = dataRow.CreateCell(3);//当前文件内容
                textContentCell.SetCellValue(audioTextContent[i]);
                SetNpoiCellStyle(textContentCell);

                var customFileNameCell = dataRow.CreateCell(4);//替换文件名
                customFileNameCell.SetCellValue(customFileName[i]);
                SetNpoiCellStyle(customFileNameCell);
                bool tState = stateList[i];
                string strState = string.Empty;
                // true writes 1-已替换 and false writes 0-未替换, so the leading digit mirrors the bool.
                if (tState == true)
                {
                    strState = "1-已替换";
                }
                else
                {
                    strState = "0-未替换";
                }
                var stateCell = dataRow.CreateCell(5);//状态
                stateCell.SetCellValue(strState);
                SetNpoiCellStyle(stateCell);
            }

            using (FileStream fileStream = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                //写入
                xssfWorkbook.Write(fileStream);
            }

            Debug.Log(excelPath);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError(string.Format("表：{0}导出失败！Exception：{1}", excelPath, ex));
        }
    }
    #endregion
}


/// <summary>
/// Sequential layout makes the marshaler place fields in declaration order, and CharSet.Auto
/// marshals the strings as Unicode on current Windows. The field order and types follow the Win32
/// BROWSEINFO structure, so reordering or retyping a field breaks the native layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenDialogDir
{
    /// <summary>
    /// IntPtr.Zero leaves the dialog without an owner window.
    /// </summary>
    public IntPtr hwndOwner = IntPtr.Zero;
    /// <summary>
    /// Zero makes the desktop the root of the browse tree.
    /// </summary>
    public IntPtr pidlRoot = IntPtr.Zero;
    public string pszDisplayName;
    public string lpszTitle;
    /// <summary>
    /// 0 sets none of the optional browse flags.
    /// </summary>
    public uint ulFlags = 0;
    /// <summary>
    /// Zero means no callback is registered, so lParam has no callback to reach.
    /// </summary>
    public IntPtr lpfn = IntPtr.Zero;
    public IntPtr lParam = IntPtr.Zero;
    /// <summary>
    /// Receives the image index of the selected folder.
    /// </summary>
    public int iImage;
}
