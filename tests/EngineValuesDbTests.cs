using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace Finglow.Tests
{
    public unsafe class EngineValuesDbTests
    {
        /// <summary>
        /// warning_clear also empties slot 3 and resets exit_code, as the warning test relies on.
        /// </summary>
        private static void ClearState()
        {
            Array.Clear(Module1.engReal);
            Module1.warning_clear();
            Module1.blinks.Clear();
        }

        private static int Fatal(Action a) => Assert.Throws<EngFatalError>(a).Msg;

        [Fact]
        public void ValuesByColumnPageAndBlockRatiosAndPageColumns()
        {
            ClearState();
            // 100 + column 1 + page 2 * 4 columns = 109; with block 1 of 3 pages: 100 + 1 + (1*3 + 2) * 4 = 121
            Assert.Equal(109, Module1.E2kSetEngRealPlus2(100, 2, 1, 4, 7.5));
            // The arguments are base, column, page, pages per block, block, columns and value.
            Assert.Equal(121, Module1.E2kSetEngRealPlus3(100, 1, 2, 3, 1, 4, 2.5));
            // GetEngRealPos fails on a value of zero or below; E2kGetEngRealZeroOK accepts zero.
            Assert.Equal(7.5, Module1.E2kGetEngRealPos(109));
            Assert.Equal(2.5, Module1.E2kGetEngReal(121));
            // A ratio of 1.0312 is over 1: warning 500 with its fields, and 104 % (rounded up) is kept.
            Assert.Equal(1.0312, Module1.E2kOutputRatioCheck(1, 500, 200, 201, 202, 203, 1.0312, 0.9));
            // The warning path rounds the percentage up, 103.12 to 104, while E2kOutputRatio
            // rounds down.
            Assert.Equal(104.0, Module1.engReal[203]);
            Assert.Equal(new ushort[] { 500 }, Module1.warnings[0]);
            Assert.True(Module1.blinks.SetEquals(new ushort[] { 200, 201, 202, 203 }));

            EngPageData pg = default;
            pg.outPageQty = 1; pg.outPgN[0] = 3; pg.@out.maxQty[3] = 4;
            pg.inpPageQty = 1; pg.input.pg[0] = 3;
            Module1.E2kSetOutputPgColQty(6, 0, &pg);   // 6 asked, page 3 holds at most 4
            Assert.Equal(4, pg.@out.colQty[3]);
            Assert.Equal(4, Module1.EngPageGetOutColQty(0, &pg));
            // The input side finds page 3 through input.pg[0], so it reads the same column count
            // as the output page.
            Assert.Equal(4, Module1.EngPageGetInpColQty(0, &pg));
            Assert.Equal(4, Module1.EngPageGetInpColMax(0, &pg));
        }

        [Fact]
        public void HandlesOutOfRangeAndNonPositiveValuesAreFatal()
        {
            ClearState();
            Assert.Equal(966, Fatal(() => Module1.E2kValidEngRealPtr(5632)));
            // 5630 + 2 lands on 5632, the same handle that fails alone, so offsets are checked
            // after they are added.
            Assert.Equal(966, Fatal(() => Module1.E2kPtrOffset1(5630, 2)));
            Assert.Equal(0, Module1.E2kSetEngRealPlus(0, 5, 1.0));   // handle 0 names no field
            Assert.Equal(0.0, Module1.engReal[5]);
            Assert.Equal(0.0, Module1.E2kGetEngRealZeroOK(7));
            Module1.engReal[8] = -1.0;
            Assert.Equal(27, Fatal(() => Module1.E2kGetEngRealPos(8)));
            Assert.Contains((ushort)8, Module1.blinks);
        }

        [Fact]
        public void ErrMsgKeepsMaximumOrMinimumAndRatiosRoundDown()
        {
            ClearState();
            Module1.E2kSetErrMsg(0, 10, 3.0);   // unset (0) takes the value
            Module1.E2kSetErrMsg(0, 10, 5.0);   // minimum kept
            Module1.E2kSetErrMsg(1, 11, 3.0);
            Module1.E2kSetErrMsg(1, 11, 2.0);   // maximum kept
            Module1.E2kSetErrMsg(2, 11, 9.0);   // neither
            // Mode 0 kept 3 over 5, mode 1 kept 3 over 2, and mode 2 left 3 alone.
            Assert.Equal(3.0, Module1.engReal[10]);
            Assert.Equal(3.0, Module1.engReal[11]);

            // Not over 1 and not above the previous ratio: no warning, output untouched.
            Assert.Equal(0.95, Module1.E2kOutputRatioCheck(0, 500, 200, 201, 202, 203, 0.9, 0.95));
            Assert.Empty(Module1.warnings[0]);
            Assert.Equal(0.0, Module1.engReal[203]);
            // 83.12 is truncated to 83.
            Module1.E2kOutputRatio(0, 203, 0.8312);
            Assert.Equal(83.0, Module1.engReal[203]);
            // 165/150 and 85.5/150 are 110 % and 57 % less or more a rounding error of the product.
            Module1.E2kOutputRatio(1, 203, 165.0 / 150.0);
            Assert.Equal(110.0, Module1.engReal[203]);
            // 0.57 held as a double times 100 can fall just under 57, so a plain truncation would
            // give 56. The expected 57 needs a tolerance first.
            Module1.E2kOutputRatio(0, 203, 85.5 / 150.0);
            Assert.Equal(57.0, Module1.engReal[203]);
        }

        [Fact]
        public void OutputColumnCountsRejectBadPagesAndCounts()
        {
            // The zeroed block leaves every other page count and column count at 0.
            EngPageData* pg = (EngPageData*)NativeMemory.AllocZeroed((nuint)sizeof(EngPageData));
            pg->outPageQty = 1; pg->outPgN[0] = 3; pg->@out.maxQty[3] = 4; pg->@out.colQty[3] = 2;
            // A count of 0, and a page index past outPageQty, both stop the run and leave
            // colQty[3] at 2.
            Assert.Equal(1196, Fatal(() => Module1.E2kSetOutputPgColQty(0, 0, pg)));
            Assert.Equal(1196, Fatal(() => Module1.E2kSetOutputPgColQty(3, 1, pg)));
            Assert.Equal(2, pg->@out.colQty[3]);
            // Reading a page past outPageQty returns 0 rather than stopping.
            Assert.Equal(0, Module1.EngPageGetOutColQty(1, pg));
            Assert.Equal(0, Module1.EngPageGetInpColQty(0, pg));   // no input pages
            NativeMemory.Free(pg);
        }

        [Fact]
        public void WarningSlotsStatusBitsAndOkMessage()
        {
            ClearState();
            Module1.warning_message(40);
            Module1.blink_on(9);
            Module1.warningIterationBu(1);       // keeps the current warnings in slot 3
            Assert.Equal(new ushort[] { 40 }, Module1.warnings[3]);
            Module1.warning_message(41);
            Module1.error_code = 7;
            Module1.warningIterationBu(0);       // back to the kept ones, blinks cleared
            Assert.Equal(new ushort[] { 40 }, Module1.warnings[0]);
            Assert.Empty(Module1.blinks);
            // The restore sets error_code to 295 whatever it held before.
            Assert.Equal(295, Module1.error_code);

            Module1.exit_code = 1;
            Module1.warning_ok_chk(77);          // warnings pending: no OK message
            Assert.DoesNotContain((ushort)77, Module1.warnings[0]);
            Module1.warning_clear();
            Assert.Empty(Module1.warnings[3]);
            Module1.warning_ok_chk(77);          // exit_code was reset to 0
            Assert.Empty(Module1.warnings[0]);
            Module1.exit_code = 1;
            Module1.warning_ok_chk(77);
            Assert.Equal(new ushort[] { 77 }, Module1.warnings[0]);

            // All three results fit (value & mask) == mask, so an empty mask gives 1.
            Assert.Equal(1, Module1.GetStatus(0b1011, 0b0011));
            Assert.Equal(0, Module1.GetStatus(0b1001, 0b0011));
            Assert.Equal(1, Module1.GetStatus(0, 0));
        }

        private static ushort At(ModuleData* m, int offset) => *(ushort*)((byte*)m + offset);

        [Fact]
        public void ModuleTableIsSearchedByModuleNumber()
        {
            ModuleData m;
            Assert.Equal(1, Module1.GetModuleData(15, &m));   // slot 11 holds module 15, group 6
            Assert.Equal(15, At(&m, 0));
            Assert.Equal(530, At(&m, 4));                      // value of group 6
            Assert.Equal(3355, At(&m, 6));
            Assert.Equal(0.0, *(double*)((byte*)&m + 32));

            Assert.Equal(1, Module1.GetModuleData(0, &m));    // group 0 falls to the default 100
            Assert.Equal(100, At(&m, 4));
            // A miss returns 0 and still leaves the last slot in m, so callers must test the
            // result before reading m.
            Assert.Equal(0, Module1.GetModuleData(16, &m));   // no module 16: the last slot (module 14, group 7) is left
            Assert.Equal(14, At(&m, 0));
            Assert.Equal(300, At(&m, 4));
            Assert.Equal(0, Module1.SetModuleData(16, &m));
        }

        // Fields: text (shifted by position mod 3), ushort, date-time, double, link to database 1 field 1.
        private static readonly fDBdef2[] Fields =
        {
            new fDBdef2 { type = 4097, foffset = 0, flength = 10, special_shift = 3 },
            new fDBdef2 { type = 2, foffset = 12 },
            new fDBdef2 { type = 68, foffset = 14 },
            new fDBdef2 { type = 8, foffset = 18 },
            new fDBdef2 { type = 18, foffset = 26, special_shift = 0x0101 },
        };

        /// <summary>
        /// The layout follows Fields: text at 0 (up to 10 bytes), ushort at 12, time at 14, double
        /// at 18, and the last byte at 31.
        /// </summary>
        private static byte[] Rec(string text, ushort s, uint time, double d, byte last = 9)
        {
            byte[] r = new byte[32];
            for (int i = 0; i < text.Length; i++)
                r[i] = (byte)(text[i] + i % 3);   // the text shift of field 0
            BitConverter.TryWriteBytes(r.AsSpan(12), s);
            BitConverter.TryWriteBytes(r.AsSpan(14), time);
            BitConverter.TryWriteBytes(r.AsSpan(18), d);
            r[31] = last;   // the trailing stamp
            return r;
        }

        private static void WriteDb(string path, ushort version, ushort count, params byte[][] recs)
        {
            using BinaryWriter w = new BinaryWriter(File.Create(path));
            // Two ushorts and a uint form an 8-byte header ahead of the 32-byte records. The
            // version and count are checked on read.
            w.Write(version); w.Write(count); w.Write(0x20240101u);
            foreach (byte[] r in recs)
                w.Write(r);
        }

        /// <summary>Two databases of a set in a temp folder: db00.dat with three records, db01.dat with one.</summary>
        private static fDBdef* MakeSet(string dir, fDBdef2* flds)
        {
            fDBdef* dbs = (fDBdef*)NativeMemory.AllocZeroed(2, (nuint)sizeof(fDBdef));
            byte* buf = (byte*)NativeMemory.AllocZeroed(2 * 4080);
            for (ushort i = 0; i < 2; i++)
            {
                fDBdef* db = dbs + i;
                db->version = 7; db->recSize = 32; db->_fhndl = -1; db->pdata = buf + i * 4080;
                // Database 1 gets only 4 fields, so it lacks the link field; raising its count to
                // 5 later makes it link to itself.
                db->lvl = 2; db->dbNum = i; db->dbList = db; db->pfld = flds; db->fcnt = (ushort)(5 - i); db->theDate = 3;
                sbyte* path = stackalloc sbyte[256];
                Module1.FsStringToChar(dir, path, 256);
                Assert.Equal(1, Module1.DbInitSetFname(db, path, i));
            }
            WriteDb(Path.Combine(dir, "db00.dat"), 7, 3,
                Rec("~old", 1, 1, 1.0), Rec("PIPE\"x\r\na", 0x1234, 90000, 2.5), Rec("", 0, 0, 0.0, 5));
            WriteDb(Path.Combine(dir, "db01.dat"), 7, 1, Rec("B", 2, 3, 4.0));
            return dbs;
        }

        [Fact]
        public void DatabaseRecordsAndFieldsAreReadFromTheFile()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            fixed (fDBdef2* flds = Fields)
            {
                fDBdef* db = MakeSet(dir, flds);
                ushort open = Module1.DbTrackFilesOpen;
                Assert.Equal(1, Module1.DbInitGet(1, db, 2));
                Assert.Equal(7, db[1].verPatch);
                Assert.Equal(1, Module1.DbGetRecNo(1, db));
                // Unless files are kept open, each read opens and closes the file.
                Assert.Equal(open, Module1.DbTrackFilesOpen);   // opened and closed again
                sbyte* txt = stackalloc sbyte[20];
                Module1.DbGetFieldValT(0, txt, 20, db);
                Assert.Equal("PIPE\"x\r\na", new string(txt));   // stored as "PJRE#z\r\vc" (raised by 0,1,2,0,...)
                Assert.Equal(0x1234, Module1.DbGetFieldValS(1, db));
                // 90000 s is day 1 plus 3600 s, and the date-time field reads back 86400 + 43200.
                Assert.Equal(86400u + 43200u, Module1.DbGetFieldValL(2, db));   // 90000 s moved to noon of its day
                Assert.Equal(2.5, Module1.DbGetFieldValD(3, db));
                Assert.Equal(1, Module1.DbRecIsLive(db));
                Assert.Equal(1, Module1.DbIsRecUsed(db));
                Assert.Equal(0, Module1.DbAmNewRecord(db));
                Module1.DbSetNewRecord(db);
                Assert.Equal(1, db->isNew);
                Assert.Equal(0, Module1.DbIsRecUsed(db));
            }
        }

        [Fact]
        public void DatabaseReadErrorsAndRecordTests()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            fixed (fDBdef2* flds = Fields)
            {
                fDBdef* db = MakeSet(dir, flds);
                Assert.Equal(1, Module1.DbGetRecNo(0, db));
                Assert.Equal(0, Module1.DbRecIsLive(db));       // '~' marks a deleted record
                Assert.Equal(1, Module1.DbGetRecNo(2, db));
                Assert.Equal(0, Module1.DbIsRecUsed(db));       // zeros but for the trailing 4 bytes
                Assert.Equal(1, Module1.DbAmNewRecord(db));     // time 0
                // currRec is 3 after reading record index 2.
                Assert.Equal(3, db->currRec);

                Assert.Equal(0, Module1.DbGetRecNo(3, db));
                Assert.Equal(996, db->err);
                Assert.Equal(1, Module1.DbCloseFile(db));       // a failed read leaves the file open
                // Version 6 against the set's 7 is rejected with 997, as is a count of 0x2000. A
                // missing file gives 2.
                WriteDb(Path.Combine(dir, "db00.dat"), 6, 3);
                Assert.Equal(0, Module1.DbGetRecNo(0, db));
                Assert.Equal(997, db->err);
                Assert.Equal(-1, db->_fhndl);                   // a bad header closes the file again
                WriteDb(Path.Combine(dir, "db00.dat"), 7, 0x2000);
                Assert.Equal(0, Module1.DbGetRecNo(0, db));
                Assert.Equal(997, db->err);
                Assert.Equal(-1, db->_fhndl);                   // a bad header closes the file again
                File.Delete(Path.Combine(dir, "db00.dat"));
                Assert.Equal(0, Module1.DbGetRecNo(0, db));
                Assert.Equal(2, db->err);

                sbyte* path = stackalloc sbyte[256];
                Module1.FsStringToChar(new string('d', 250), path, 256);
                // 250 characters plus the file name do not fit in 256 bytes.
                Assert.Equal(0, Module1.DbInitSetFname(db, path, 0));   // folder plus name too long
            }
        }

        [Fact]
        public void FieldOptionsAndBadFieldsGiveThePlaceholder()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            fixed (fDBdef2* flds = Fields)
            {
                fDBdef* db = MakeSet(dir, flds);
                Module1.DbGetRecNo(1, db);
                // With 8 | 128 the line breaks become ", " and each line's first letter is raised;
                // with 8 | 16 the double quote becomes a single one.
                Assert.Equal(1, Module1.DbGetFieldNo2(0, 8 | 128, 0, db));
                Assert.Equal("PIPE\"X, A", new string(db->txt));
                Module1.DbGetFieldNo2(0, 8 | 16, 0, db);         // quotes only, line breaks kept
                Assert.Equal("PIPE'x\r\na", new string(db->txt));
                // Field 5 is past the five fields, so the result is 0 and the text is "?".
                Assert.Equal(0, Module1.DbGetFieldNo(5, db));
                Assert.Equal("?", new string(db->txt));
                Module1.DbGetFieldNo(0, db);
                Assert.Equal(0, Module1.DbGetFieldNo2(5, 0, 0, db));   // nested too deep
                Assert.Equal("?", new string(db->txt));
            }
        }

        [Fact]
        public void LinkedDatabasesThreadStatusAndClosing()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            fixed (fDBdef2* flds = Fields)
            {
                fDBdef* db = MakeSet(dir, flds);
                // Field 4 is the link to database 1, and following it reads a record there, so
                // fPtr becomes 1. Field 3 is not a link and gives null.
                Assert.True(Module1.DbGetIndirectDb(db, 4) == db + 1);
                Assert.Equal(1, db[1].fPtr);
                Assert.True(Module1.DbGetIndirectDb(db, 3) == null);
                DbThreadLockData loks;
                Assert.Equal(1, Module1.DbGetThread(0, &loks, db));
                Assert.Equal(2, loks.cnt);
                Assert.Equal(1, loks.dbNums[1]);
                db[1].fcnt = 5;                                  // database 1 links to itself
                // Once database 1 links to itself, the thread cannot be built and the call returns
                // 0.
                Assert.Equal(0, Module1.DbGetThread(0, &loks, db));

                db[1].status = 2;
                Assert.Equal(2, Module1.DbUpdateStatus(0, db));
                Module1.DbUpdateStatus(1, db);
                Assert.Equal(0, Module1.DbUpdateStatus(0, db));

                ushort open = Module1.DbTrackFilesOpen;
                Module1.DbCloseFiles(0, db);                     // keep files open between reads
                Module1.DbGetRecNo(1, db);
                Assert.True(db->_fhndl >= 0);
                Module1.DbCloseFiles(1, db);
                Assert.Equal(-1, db->_fhndl);
                // Closing with mode 1 clears status bits 4 and 8 and brings the open-file count
                // back to where it started.
                Assert.Equal(0, db->status & 12);
                Assert.Equal(open, Module1.DbTrackFilesOpen);
            }
        }

        [Fact]
        public void ReferencesPackAndUnpack()
        {
            ushort dp, rec, fld, d;
            Assert.Equal(0x00050203u, Module1.DbSetDbPtr(5, 0x0203));
            Module1.DbGetDbPtr(0x00050203u, &dp, &rec);
            Assert.Equal((5, 0x0203), (dp, rec));
            // Here the database sits in the top byte, the record in the middle 16 bits and the
            // field in the low byte: 2 << 24 | 5 << 8 | 3.
            Assert.Equal(0x02000503u, Module1.EnCodeDbRecFld(2, 5, 3));
            Module1.DeCodeDbRecFld(0x02000503u, &d, &rec, &fld);
            Assert.Equal((2, 5, 3), (d, rec, fld));
        }
    }
}
