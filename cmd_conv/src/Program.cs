/*
 * Converts DICOM files from the command line into ordinary image files, or copies them as DICOM.
 * Main first reads slash or dash options into a dictionary of value lists and checks all of them,
 * then prints usage and stops if any check failed. It then builds two parallel lists, input paths
 * and output paths, according to the mode. Each input is loaded as DICOM, and non-DICOM, MPEG and
 * image-less files are skipped. The rest are either copied as DICOM or have every frame windowed,
 * resized and saved in the chosen image format. Status and errors go to stderr and an optional log
 * file, each filtered by its own level.
 */
using dcm_lib;
using misc;
using path_scr;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;

namespace cmd_conv {
	/// <summary>
	/// Holds only static helpers and Main, with no instance state, so everything one run needs
	/// lives in Main's locals.
	/// </summary>
	class Program {
		/// <summary>
		/// Sentinel meaning "option not given". An explicit value of -32768 for /ww, /wl, /imgw or
		/// /imgh is treated the same as leaving the option out.
		/// </summary>
		private const int I_UNDEF = -32768;

		// モード
		private enum ConvMode {
			/// <summary>
			/// file_file pairs each /infile with the /outfile at the same position. file_dir writes
			/// each input by name into /outdir. dirfile_dir reads /infile names relative to /indir.
			/// dir_dir takes every file under /indir and mirrors it under /outdir.
			/// </summary>
			file_file,
			file_dir,
			dirfile_dir,
			dir_dir
		};
		// 出力ファイルフォーマット
		private enum Fmt {
			/// <summary>
			/// Parsed from /fmt with Enum.Parse ignoring case, so "PNG" and "png" both give png.
			/// dcm copies the loaded DICOM, and every other value picks an extension and an
			/// ImageFormat.
			/// </summary>
			bmp,
			emf,
			exf,
			gif,
			ico,
			jpg,
			mbm,
			png,
			tif,
			wmf,
			dcm
		};
		/// <summary>
		/// Both mbm and bmp get ".bmp", so the two formats produce the same file names.
		/// </summary>
		private static string strExtOfFmt(Fmt fmtArg) {
			switch (fmtArg) {
				case Fmt.bmp:
					return ".bmp";
				case Fmt.dcm:
					return ".dcm";
				case Fmt.emf:
					return ".emf";
				case Fmt.exf:
					return ".exf";
				case Fmt.gif:
					return ".gif";
				case Fmt.ico:
					return ".ico";
				case Fmt.jpg:
					return ".jpg";
				case Fmt.mbm:
					return ".bmp";
				case Fmt.png:
					return ".png";
				case Fmt.tif:
					return ".tif";
				case Fmt.wmf:
					return ".wmf";
				// Enum.Parse also accepts numeric text, so "/fmt 99" parses without error. It then
				// gets no extension here and JPEG encoding from imgFmtOf.
				default:
					return "";
			}
		}
		/// <summary>
		/// Unknown formats fall back to JPEG. Fmt.dcm never reaches this, because the DICOM branch
		/// below writes and continues first.
		/// </summary>
		private static ImageFormat imgFmtOf(Fmt fmtArg) {
			switch (fmtArg) {
				case Fmt.bmp:
					return System.Drawing.Imaging.ImageFormat.Bmp;
				case Fmt.emf:
					return System.Drawing.Imaging.ImageFormat.Emf;
				case Fmt.exf:
					return System.Drawing.Imaging.ImageFormat.Exif;
				case Fmt.gif:
					return System.Drawing.Imaging.ImageFormat.Gif;
				case Fmt.ico:
					return System.Drawing.Imaging.ImageFormat.Icon;
				case Fmt.jpg:
					return System.Drawing.Imaging.ImageFormat.Jpeg;
				case Fmt.mbm:
					return System.Drawing.Imaging.ImageFormat.MemoryBmp;
				case Fmt.png:
					return System.Drawing.Imaging.ImageFormat.Png;
				case Fmt.tif:
					return System.Drawing.Imaging.ImageFormat.Tiff;
				case Fmt.wmf:
					return System.Drawing.Imaging.ImageFormat.Wmf;
				default:
					return System.Drawing.Imaging.ImageFormat.Jpeg;
			}
		}
		/// <summary>
		/// Recurses depth-first when isSubDirArg is set. Any exception anywhere in the tree
		/// discards the whole list and returns null.
		/// </summary>
		private static List<string> getLstStrFiles(string strDirArg, bool isSubDirArg) {
			try {
				// Directory.GetFiles lists only this folder's own files, so a folder's files come
				// before those of its subfolders.
				List<string> lst = new List<string>(Directory.GetFiles(strDirArg));
				if (isSubDirArg) {
					string[] strAry = Directory.GetDirectories(strDirArg);
					foreach (string str in strAry) {
						// If a subfolder's call fails and returns null, AddRange(null) throws
						// here, and this level's catch also returns null, so the failure reaches
						// the top.
						lst.AddRange(getLstStrFiles(str, isSubDirArg));
					}
				}
				return lst;
			} catch (Exception ex) {
				// This message is written whatever /msglevel is.
				Console.Error.WriteLine("ERR:getLstStrFiles()" + ex.Message + "\n" + ex.StackTrace + "\n");
				return null;
			}
		}
		/// <summary>
		/// Main returns void, so the process exit status does not show option errors, skipped files
		/// or caught failures.
		/// </summary>
		static void Main(string[] args) {
			// Stays null unless /logfile is given with /loglevel above 0. Every log write below
			// checks for null first.
			StreamWriter sw = null;

			// Declared outside the try so the catch and finally can read them. Both stay 0 until
			// their options are parsed, so an exception before that point reports nothing.
			int iLogLevel = 0;
			int iMsgLevel = 0;

			try {
				// オプションの解釈
				Dictionary<String, List<String>> dicArgsAry = new Dictionary<string,List<string>>();
				bool isError = false;
				{
					string strArg = "";
					string strOp = "";
					// Each non-option token is filed under the most recent option name. Tokens
					// before any option go under the empty key, so "/infile a b" yields ["a","b"].
					// Single-valued options later take only the last token.
					for (int ixcArg = 0; ixcArg < args.Length; ixcArg++) {
						strArg = args[ixcArg];
						// A '-' followed by a digit, as in "-500", is kept as a value rather than
						// an option, so negative window levels can be given.
						if (strArg.StartsWith("/")) {
							strOp = strArg.Substring(1).Trim().ToLower();
						} else if (strArg.StartsWith("-") && 2 <= strArg.Length && (strArg[1] < '0' || '9' < strArg[1])) {
							// 先頭を '-' とした場合も認める。(ただし小数点表記でない場合)
							strOp = strArg.Substring(1).Trim().ToLower();
						} else {
							// A key is created only when a value arrives. "/insubdir" with no
							// value is therefore the same as leaving it out, and "/infile a
							// /infile b" gives ["a","b"].
							if (!dicArgsAry.ContainsKey(strOp)) {
								List<string> lstStr = new List<string>();
								lstStr.Add(strArg);
								dicArgsAry.Add(strOp, lstStr);
							} else {
								dicArgsAry[strOp].Add(strArg);
							}
						}
					}
				}
				// モード
				ConvMode convMode = ConvMode.file_file;
				if (dicArgsAry.ContainsKey("mode")) {
					List<string> lstStr = dicArgsAry["mode"];
					if (lstStr != null && 0 < lstStr.Count) {
						// As with every single-valued option, the last value wins: "/mode dir_dir
						// /mode file_dir" gives file_dir.
						string str = lstStr[lstStr.Count - 1];
						try {
							convMode = (ConvMode)Enum.Parse(typeof(ConvMode), str, true);
						} catch (Exception ex) {
							Console.Error.WriteLine("Failed to interpret the argument for /mode.");
							Console.Error.WriteLine("Error: " + ex.Message);
							Console.Error.WriteLine(ex.StackTrace);
							isError = true;
						}
					}
				}
				// 入力ファイル
				List<string> lstStrInPath = null;
				// The whole list is taken, not just the last value. In dirfile_dir its entries are
				// later rewritten in place to full paths.
				if (dicArgsAry.ContainsKey("infile")) {
					lstStrInPath = dicArgsAry["infile"];
				}
				// 出力パス
				List<string> lstStrOutPath = null;
				if (dicArgsAry.ContainsKey("outfile")) {
					lstStrOutPath = dicArgsAry["outfile"];
				}
				// 入力フォルダ
				string strInDir = null;
				if (dicArgsAry.ContainsKey("indir")) {
					List<string> lstStr = dicArgsAry["indir"];
					if (lstStr != null && 0 < lstStr.Count) {
						strInDir = lstStr[lstStr.Count - 1];
						strInDir = MyPath.formatPath(strInDir);
					}
				}
				// 出力フォルダ
				string strOutDir = null;
				if (dicArgsAry.ContainsKey("outdir")) {
					List<string> lstStr = dicArgsAry["outdir"];
					if (lstStr != null && 0 < lstStr.Count) {
						strOutDir = lstStr[lstStr.Count - 1];
						strOutDir = MyPath.formatPath(strOutDir);
					}
				}
				// サブフォルダ
				bool isInSubDir = false;
				if (dicArgsAry.ContainsKey("insubdir")) {
					List<string> lstStr = dicArgsAry["insubdir"];
					if (lstStr != null && 0 < lstStr.Count) {
						string str = lstStr[lstStr.Count - 1];
						// TryParse sets isInSubDir to false when the text is not true or false, so
						// "/insubdir yes" quietly means no recursion and reports no error.
						Boolean.TryParse(str, out isInSubDir);
					}
				}

				// ファイル形式の確認
				bool isInDir = false;
				bool isInFile = false;
				bool isOutDir = false;
				bool isOutFile = false;
				// Turns the mode into the set of options that must be present. file_file, and only
				// it, reaches the default branch.
				switch (convMode) {
					case ConvMode.dir_dir:
						isInDir = true;
						isOutDir = true;
						break;
					case ConvMode.file_dir:
						isInFile = true;
						isOutDir = true;
						break;
					case ConvMode.dirfile_dir:
						isInDir = true;
						isInFile = true;
						isOutDir = true;
						break;
					default:
						isInFile = true;
						isOutFile = true;
						break;
				}
				if (isInDir) {
					if (strInDir == null || strInDir.Length < 1) {
						Console.Error.WriteLine("Please specify input folder path like; /indir [input folder path]");
						isError = true;
					} else if (!Directory.Exists(strInDir)) {
						Console.Error.WriteLine("Input Folder not found; " + strInDir);
						isError = true;
					}
				}
				if (isOutDir) {
					if (strOutDir == null || strOutDir.Length < 1) {
						Console.Error.WriteLine("Please specify output folder path like; /outdir [output folder path]");
						isError = true;
					} else if (!Directory.Exists(strOutDir)) {
						Console.Error.WriteLine("Output Folder not found; " + strOutDir);
						isError = true;
					}
				}
				if (isInFile) {
					if (lstStrInPath == null || lstStrInPath.Count < 1) {
						Console.Error.WriteLine("Please specify input file path like; /infile [input_file_path1 input_file_path2]");
						isError = true;
					}
				}
				if (isOutFile) {
					if (lstStrOutPath == null || lstStrOutPath.Count < 1) {
						Console.Error.WriteLine("Please specify output folder path like; /outfile [output_file_path1 output_file_path2]");
						isError = true;
					}
				}
				// Inputs and outputs are paired by index later, so unequal counts would leave
				// inputs without a target.
				if (convMode == ConvMode.file_file) {
					if (lstStrInPath != null && lstStrOutPath != null && lstStrInPath.Count != lstStrOutPath.Count) {
						Console.Error.WriteLine("The number of arguments for /infile MUST be the same of that for /outfile.");
						isError = true;
					}
				}
				// 拡張子
				String strInExt = "";
				if (dicArgsAry.ContainsKey("inext")) {
					List<string> lstStr = dicArgsAry["inext"];
					// No emptiness check is needed: a key exists only after a value was added, so
					// the list has at least one entry.
					strInExt = lstStr[lstStr.Count - 1];
				}

				// パスコマンドのエラーチェック
				String strPathCmd = null;
				// Output paths from /pathcmd are built relative to /outdir, so they cannot be used
				// in file_file mode, which has no output folder.
				if (dicArgsAry.ContainsKey("pathcmd")) {
					// isOutFile is set only for file_file, so this rejects exactly that mode.
					if (isOutFile) {
						Console.Error.WriteLine("/pathcmd a_path_cmd and /mode file_file cannot be specified together.");
						isError = true;
					}
					List<string> lstStr = dicArgsAry["pathcmd"];
					if (lstStr != null && 0 < lstStr.Count) {
						strPathCmd = lstStr[lstStr.Count - 1];
					}
				}
				List<PathCmd> lstPathCmd = null;
				if (strPathCmd != null) {
					lstPathCmd = new List<PathCmd>();
					// Fills lstPathCmd and returns null on success. Any text it returns is shown
					// as the reason for the failure.
					String strErr = PathCmd.analizePathCmd(lstPathCmd, strPathCmd);
					if (strErr != null) {
						Console.Error.WriteLine("Failed to interpret the argument for /pathcmd due to the following reason.");
						Console.Error.WriteLine(strErr);
						isError = true;
					}
				}

				// ウィンドウ幅
				int iWw = I_UNDEF;
				if (dicArgsAry.ContainsKey("ww")) {
					List<string> lstStr = dicArgsAry["ww"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								// Convert.ToInt32 accepts only whole numbers, so "12.5" or "abc"
								// throws and is reported as an error.
								iWw = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /ww to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
						}
					}
				}
				// ウィンドウレベル
				int iWl = I_UNDEF;
				if (dicArgsAry.ContainsKey("wl")) {
					List<string> lstStr = dicArgsAry["wl"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								iWl = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /wl to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
						}
					}
				}
				// 出力幅
				int iImgW = I_UNDEF;
				if (dicArgsAry.ContainsKey("imgw")) {
					List<string> lstStr = dicArgsAry["imgw"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								iImgW = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /imgw to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
							// This check also runs when the conversion above failed, because iImgW
							// is still I_UNDEF. A bad number then reports two errors.
							if (iImgW < 1) {
								Console.Error.WriteLine("The argument for imgw MUST be larger than 0.");
								isError = true;
							}
						}
					}
				}
				// 出力高さ
				int iImgH = I_UNDEF;
				if (dicArgsAry.ContainsKey("imgh")) {
					List<string> lstStr = dicArgsAry["imgh"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								iImgH = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /imgh to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
							if (iImgH < 1) {
								Console.Error.WriteLine("The argument for imgh MUST be larger than 0.");
								isError = true;
							}
						}
					}
				}
				// フォーマット
				string strFmt = null;
				// jpg is used when /fmt is not given.
				Fmt fmt = Fmt.jpg;
				if (dicArgsAry.ContainsKey("fmt")) {
					List<string> lstStr = dicArgsAry["fmt"];
					if (lstStr != null && 0 < lstStr.Count) {
						strFmt = lstStr[lstStr.Count - 1];
						try {
							fmt = (Fmt)Enum.Parse(typeof(Fmt), strFmt, true);
						} catch (Exception ex) {
							Console.Error.WriteLine("Failed to interpret the argument for /fmt.");
							Console.Error.WriteLine("Error: " + ex.Message);
							Console.Error.WriteLine(ex.StackTrace);
							isError = true;
						}
					}
				}
				// ログファイル
				String strLogFile = null;
				if (dicArgsAry.ContainsKey("logfile")) {
					List<string> lstStr = dicArgsAry["logfile"];
					if (lstStr != null && 0 < lstStr.Count) {
						strLogFile = lstStr[lstStr.Count - 1];
					}
				}
				// ログレベル
				if (dicArgsAry.ContainsKey("loglevel")) {
					List<string> lstStr = dicArgsAry["loglevel"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								iLogLevel = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /loglevel to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
						}
					}
				}
				// メッセージレベル
				if (dicArgsAry.ContainsKey("msglevel")) {
					List<string> lstStr = dicArgsAry["msglevel"];
					if (lstStr != null && 0 < lstStr.Count) {
						String str = lstStr[lstStr.Count - 1];
						if (str != null && 0 < str.Length) {
							try {
								iMsgLevel = Convert.ToInt32(str);
							} catch (Exception ex) {
								Console.Error.WriteLine("Failed to convert the argument for /msglevel to an integer.");
								Console.Error.WriteLine("Error: " + ex.Message);
								Console.Error.WriteLine(ex.StackTrace);
								isError = true;
							}
						}
					}
				}

				// エラーヘルプ表示
				if (isError) {
					Console.Error.WriteLine("--------");
					Console.Error.WriteLine("Usage: {/mode file_file|file_dir|dirfile_dir|dir_dir} {/indir input_folder_path} {/infile input_file_path} {/insubdir true|false} {/inext input_extension}  {/outdir output_folder path} {/outfile output_file_path} {/pathcmd output_path_cmd} {/ww window_width} {/wl window_level} {/imgw image_width} {/imgh image_height} {/fmt bmp|emf|exf|dcm|gif|ico|jpg|mbm|png|tif|wmf} {/logfile log_file_path} {/loglevel 0|1|2|3} {/msglevel 0|1|2|3}");
					Console.Error.WriteLine("");
					Console.Error.WriteLine("Example: EXE /mode file_dir /infile C:\\input\\file1.dcm C:\\input\\file2.dcm /outdir C:\\output /fmt jpg");
					Console.Error.WriteLine("");
					Console.Error.WriteLine("The syntax of the output path command is written in 'filename.txt'");
					Console.Error.WriteLine("");
					Console.Error.WriteLine("Abbreviations:");
					Console.Error.WriteLine("  arguments for /fmt option");
					Console.Error.WriteLine("    bmp: Bitmap (*.bmp)");
					Console.Error.WriteLine("    emf: Extended Windows Meta File (EMF)(*.emf)");
					Console.Error.WriteLine("    dcm: DICOM Format (*.dcm)");
					Console.Error.WriteLine("    exf: Exif (Exchangeable Image File)(*.exf)");
					Console.Error.WriteLine("    gif: GIF (Graphics Interchange Format)(*.gif)");
					Console.Error.WriteLine("    ico: Windows Icon (*.ico)");
					Console.Error.WriteLine("    jpg: JPEG (Joint Photographic Experts Group)(*.jpg)");
					Console.Error.WriteLine("    mbm: Memory Bitmap (*.bmp)");
					Console.Error.WriteLine("    png: PNG (Portable Network Graphics)(*.png)");
					Console.Error.WriteLine("    tif: TIFF (Tag Image File Format)(*.tif)");
					Console.Error.WriteLine("    wmf: Windows Meta File (WMF)(*.wmf)");

					return;
				}
				
				/***** 出力準備 *****/
				// ログファイル
				if (strLogFile != null && 0 < iLogLevel) {
					try {
						// The second argument appends, so repeated runs add to the same log.
						sw = new StreamWriter(strLogFile, true);
					} catch (Exception ex) {
						Console.Error.WriteLine("ERROR: " + ex.Message);
						Console.Error.WriteLine(ex.StackTrace);
						// Returning here still runs the finally block, which prints the finished
						// status even though no start was printed.
						return;
					}
				}
				if (0 < iMsgLevel) {
					Console.Error.WriteLine("STATUS: process started.");
				}
				if (sw != null && 0 < iLogLevel) {
					sw.WriteLine("STATUS: process started.");
				}
				if (sw != null) {
					sw.Flush();
				}

				/***** 処理手順 *****/
				switch (convMode) {
					// file_file has no case: the /infile and /outfile lists are used as given and
					// paired by index.
					case ConvMode.dir_dir: {
						// 入力元のファイルリスト作成
						lstStrInPath = getLstStrFiles(strInDir, isInSubDir);
						// 出力先ファイル名を作成
						lstStrOutPath = new List<string>();
						// The output path is /outdir plus the input path with the /indir prefix
						// cut off. Both are passed through formatPath, so their prefixes line up.
						// Example: indir C:\in, file C:\in\a\b.dcm, outdir D:\out gives
						// D:\out\a\b.dcm.
						int ixcLen = strInDir.Length;
						// If the folder listing failed, lstStrInPath is null and Count throws. The
						// outer catch then reports it as ERROR and ends the run.
						for (int iStr = 0; iStr < lstStrInPath.Count; iStr++) {
							lstStrOutPath.Add(strOutDir + lstStrInPath[iStr].Substring(ixcLen));
						}
					}
					break;
					case ConvMode.dirfile_dir:
						lstStrOutPath = new List<string>();
						// In dirfile_dir, /infile values are names relative to /indir. The same
						// relative name is reused under /outdir.
						for (int iStr = 0; iStr < lstStrInPath.Count; iStr++) {
							String strRelFile = lstStrInPath[iStr];
							// The relative name replaces the list entry, so the check loop below
							// sees full input paths.
							lstStrInPath[iStr] = strInDir + Path.DirectorySeparatorChar + strRelFile;
							lstStrOutPath.Add(strOutDir + Path.DirectorySeparatorChar + strRelFile);
						}
						break;
					case ConvMode.file_dir:
						lstStrOutPath = new List<string>();
						// Only the file name is kept. Two inputs with the same name in different
						// folders map to the same output path.
						for (int iStr = 0; iStr < lstStrInPath.Count; iStr++) {
							String strFile = lstStrInPath[iStr];
							// If the path has no separator, LastIndexOfAny gives -1, so the whole
							// string is the name. For example, "a.dcm" with outdir D:\out gives
							// D:\out\a.dcm.
							String strNam = Path.DirectorySeparatorChar + strFile.Substring(strFile.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }) + 1);
							lstStrOutPath.Add(strOutDir + strNam);
						}
						break;
				}
				// ファイルチェック
				for (int iStr = 0; iStr < lstStrInPath.Count; iStr++) {
					String strFromPath = lstStrInPath[iStr];
					String strToPath = lstStrOutPath[iStr];
					// Both lists have the same length in every mode, so index iStr refers to a
					// matching pair.
					if (strFromPath != null && strToPath != null) {
						// /inext is a case-sensitive suffix test on the full path. The default
						// empty string matches every file.
						if (strInExt == null || strFromPath.EndsWith(strInExt)) {

							if (!File.Exists(strFromPath)) {
								if (sw != null && 2 <= iLogLevel) {
									sw.WriteLine("FILE: not found: " + strFromPath);
								}
								if (sw != null) {
									sw.Flush();
								}
								if (2 <= iMsgLevel) {
									Console.Error.WriteLine("FILE: not found: " + strFromPath);
								}
								continue;
							}

							// ファイル読み込み

							dcmFile dcmfl = new dcmFile();
							// A true result from loadFile is treated here as "not DICOM", and the
							// file is skipped.
							if (dcmfl.loadFile(strFromPath)) {
								// DICOM ではない
								if (sw != null && 2 <= iLogLevel) {
									sw.WriteLine("FILE: non-DICOM: " + strFromPath);
								}
								if (sw != null && 3 <= iLogLevel) {
									// strError holds the loader's reason, shown only at level 3.
									sw.WriteLine(dcmfl.strError);
								}
								if (sw != null) {
									sw.Flush();
								}
								if (2 <= iMsgLevel) {
									Console.Error.WriteLine("FILE: non-DICOM: " + strFromPath);
								}
								if (3 <= iMsgLevel) {
									Console.Error.WriteLine(dcmfl.strError);
								}
								// saveMemDcm(false) is called on every exit path of a loaded file
								// before moving to the next one.
								dcmfl.saveMemDcm(false);
								continue;
							}

							// パスコマンドの計算
							if (lstPathCmd != null) {
								// 出力先ファイル名
								String strPath = strToPath;
								String strDir;
								String strName;
								// For D:\out\a\b.dcm the folder part begins with /outdir, and the
								// text after it becomes strSubPath. The name b.dcm is split into
								// stem b and extension .dcm.
								MyPath.splitPathToDirFile(strPath, out strDir, out strName);
								// This assumes the output directory starts with /outdir, which
								// holds for the modes allowed with /pathcmd.
								String strSubPath = strDir.Substring(strOutDir.Length);
								String strStem;
								String strExt;
								MyPath.splitPathToStemExt(strName, out strStem, out strExt);

								// The result replaces strToPath, so both the DICOM copy and the
								// image output use the path the command builds.
								strToPath = PathCmd.calcPath(lstPathCmd, strOutDir, strSubPath, strStem, strExt, dcmfl, false, true);
							}

							// DICOM output copies the loaded file as-is. Window, size and MPEG
							// checks below do not apply to it.
							if (fmt == Fmt.dcm) {
								// DICOM 出力
								// パスのチェック
								String strPathDir = MyPath.strPathDirFromFile(strToPath);
								// Needed because the path command may name folders that do not
								// exist yet.
								if (!Directory.Exists(strPathDir)) {
									Directory.CreateDirectory(strPathDir);
								}
								// 出力
								dcmfl.saveFile(strToPath);
								dcmfl.saveMemDcm(false);
								continue;
							}

							// Mpegチェック
							if (dcmfl.isMpeg) {
								// MPEG はスキップ
								if (sw != null && 2 <= iLogLevel) {
									sw.WriteLine("FILE: DICOM, MPEG: " + strFromPath);
								}
								if (sw != null) {
									sw.Flush();
								}
								if (2 <= iMsgLevel) {
									Console.Error.WriteLine("FILE: DICOM, MPEG: " + strFromPath);
								}
								dcmfl.saveMemDcm(false);
								continue;
							}

							// Counts frames. One frame means no index suffix on the output name.
							int iImgNoC = dcmfl.iImgNoCount;
							if (iImgNoC < 1) {
								// 画像なしスキップ
								if (sw != null && 2 <= iLogLevel) {
									sw.WriteLine("FILE: DICOM, no image: " + strFromPath);
								}
								if (sw != null) {
									sw.Flush();
								}
								if (2 <= iMsgLevel) {
									Console.Error.WriteLine("FILE: DICOM, no image: " + strFromPath);
								}
								dcmfl.saveMemDcm(false);
								continue;
							}

							// 画像あり
							if (sw != null && 2 <= iLogLevel) {
								sw.WriteLine("FILE: DICOM, " + iImgNoC + "images: " + strFromPath);
							}
							if (sw != null) {
								sw.Flush();
							}
							if (2 <= iMsgLevel) {
								Console.Error.WriteLine("FILE: DICOM, " + iImgNoC + "images: " + strFromPath);
							}

							// 出力先設定
							Wlww wlww = dcmfl.wlwwOrg;
							// The per-run option values are copied so each file can fill its own
							// gaps from its own tags without changing them for the next file.
							int iWlCur = iWl;
							int iWwCur = iWw;
							int iImgWCur = iImgW;
							int iImgHCur = iImgH;
							// Each of window level and width falls back to the file's value
							// separately. For example, /ww 400 on a file with level 40 and width
							// 80 gives Wlww(40, 400).
							if (iWlCur == I_UNDEF) {
								iWlCur = wlww.iWl;
							}
							if (iWwCur == I_UNDEF) {
								iWwCur = wlww.iWw;
							}
							// A new Wlww is made only when a value differs from the file's,
							// otherwise the file's own object is used.
							if (wlww.iWw != iWwCur || wlww.iWl != iWlCur) {
								wlww = new Wlww(iWlCur, iWwCur);
							}
							// Width and height fall back independently. Giving only /imgw keeps
							// the file's height, so the aspect ratio changes.
							if (iImgWCur == I_UNDEF) {
								// With neither /imgw nor /imgh given, the output keeps the frame's
								// pixel size and no resizing happens.
								iImgWCur = dcmfl.iImgWidth;
							}
							if (iImgHCur == I_UNDEF) {
								iImgHCur = dcmfl.iImgHeight;
							}

							// 出力ファイル名
							string strOutPath = strToPath;
							// The ".dcm" suffix is dropped so output becomes scan.jpg rather than
							// scan.dcm.jpg. Only this exact lowercase suffix is removed.
							if (strOutPath.EndsWith(".dcm")) {
								strOutPath = strOutPath.Substring(0, strOutPath.Length - 4);
							}

							// 画像処理
							for (int iImgNo = 0; iImgNo < iImgNoC; iImgNo++) {
								if (sw != null && 3 <= iLogLevel) {
									sw.WriteLine("Processing Image No. " + iImgNo);
								}
								if (sw != null) {
									sw.Flush();
								}
								if (3 <= iMsgLevel) {
									Console.Error.WriteLine("Processing Image No. " + iImgNo);
								}

								// A frame that cannot be read is logged and skipped. Its error
								// message is cleared so it is not repeated for later frames.
								plane pl = dcmfl.plImgNo(iImgNo);
								// pl is null when the frame cannot be read, and dcmfl.strError
								// then holds the reason.
								if (pl == null) {
									if (sw != null && 3 <= iLogLevel) {
										sw.WriteLine(dcmfl.strError);
									}
									if (sw != null) {
										sw.Flush();
									}
									if (3 <= iMsgLevel) {
										Console.Error.WriteLine(dcmfl.strError);
									}
									dcmfl.clearErrMsg();
									continue;
								}
								String strMsgErr = null;
								// In the GUI converter these positions take the spin index and the
								// mirror checkbox. Here they are fixed at 0 and false, and only
								// the file's MONOCHROME1 flag and the window vary.
								Bitmap bmpOut = plane.calcBmpFromPlane(pl, 0, false, dcmfl.isMono1, wlww, out strMsgErr);
								// A message may come back together with a usable bitmap, so it is
								// logged without skipping the frame.
								if (strMsgErr != null) {
									if (sw != null && 3 <= iLogLevel) {
										sw.WriteLine(strMsgErr);
									}
									if (sw != null) {
										sw.Flush();
									}
									if (3 <= iMsgLevel) {
										Console.Error.WriteLine(strMsgErr);
									}
								}
								// Only a null bitmap skips the frame. A bitmap that came with a
								// message is still saved.
								if (bmpOut == null) {
									if (sw != null && 3 <= iLogLevel) {
										sw.WriteLine("Failed to process Image No." + iImgNo);
									}
									if (sw != null) {
										sw.Flush();
									}
									if (3 <= iMsgLevel) {
										Console.Error.WriteLine("Failed to process Image No." + iImgNo);
									}
									continue;
								}

								// サイズ変更
								if (bmpOut.Width != iImgWCur || bmpOut.Height != iImgHCur) {
									// The bitmap is drawn into a rectangle of the target size,
									// stretching it. For example, 512×512 with only /imgw 256
									// gives 256×512.
									bmpOut = clut.ConvBmp.calcBmpDraw(bmpOut, new RectangleF(0, 0, iImgWCur, iImgHCur), new Size(iImgWCur, iImgHCur), bmpOut.PixelFormat, InterpolationMode.Bicubic);
								}

								// 出力パスを決める
								String strOutPath2 = strOutPath;
								// Multi-frame files get a frame index before the extension. For
								// example, 3 images give scan.0.jpg, scan.1.jpg and scan.2.jpg,
								// while a single image gives scan.jpg.
								if (1 < iImgNoC) {
									// The index counts from 0, so frame numbers in names match the
									// "Processing Image No." lines.
									strOutPath2 += "." + iImgNo;
								}
								// strOutPath had ".dcm" removed, so scan.dcm with 2 frames and png
								// becomes scan.0.png and scan.1.png.
								strOutPath2 += strExtOfFmt(fmt);

								// パスのチェック
								String strPathOutDir = MyPath.strPathDirFromFile(strOutPath2);
								// Folders are created for each frame path because dir_dir and path
								// commands can point into subfolders that are not there yet.
								if (!Directory.Exists(strPathOutDir)) {
									Directory.CreateDirectory(strPathOutDir);
								}

								// 画像出力
								img_prinerix.ConvBmp.saveBmp(bmpOut, strOutPath2, imgFmtOf(fmt));
							}
							// Releases the file's memory only after all of its frames have been
							// written.
							dcmfl.saveMemDcm(false);
							continue;
						}
					}
				}
			} catch (Exception ex) {
				// Any exception that escapes per-file handling ends the whole run, so files after
				// the failing one are not processed.
				if (sw != null && 1 <= iLogLevel) {
					sw.WriteLine("ERROR: " + ex.Message);
				}
				if (sw != null && 3 <= iLogLevel) {
					sw.WriteLine(ex.StackTrace);
				}
				if (sw != null) {
					sw.Flush();
				}
				if (1 <= iMsgLevel) {
					Console.Error.WriteLine("ERROR: " + ex.Message);
				}
				if (3 <= iMsgLevel) {
					Console.Error.WriteLine(ex.StackTrace);
				}
				return;
			} finally {
				// The finally block also runs after the usage return and after a failure to open
				// the log file.
				if (0 < iMsgLevel) {
					Console.Error.WriteLine("STATUS: process finished.");
				}
				if (sw != null && 0 < iLogLevel) {
					sw.WriteLine("STATUS: process finished.");
				}
				if (sw != null) {
					sw.Flush();
					// Close writes out anything left and releases the log file. Dispose after it
					// has no further effect.
					sw.Close();
					sw.Dispose();
				}
			}
		}

	}
}
