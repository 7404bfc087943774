/*
 * Presents a menu of save slots and bulk options, uploads the chosen data over HTTP in chunks on a
 * worker thread, and can download data back into local storage. Init builds commands_ through
 * AddCommand, whose string rows carry id, label, size and slot details. Update handles keys and
 * dialogs; a confirmed choice fixes send_ and starts Run on a JThread. Run fills task_ and drains
 * it, then sets succeed_ and clears th_, which Update polls to finish or to offer a retry. Draw
 * renders the menu or a progress view from state_, frame_ and task_.
 */
namespace form
{
	using System;
	using System.Runtime.CompilerServices;
	using java.io;
	using java.lang;
	using java.util;
	using bririlin.common.cfg;
	using bririlin.unity.io;
	using bririlin.unity.surface;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	using main;
	using surface;
	using bririlin.unity.form;

	public class SpForm : MyFormBase, JRunnable
	{
		/// <summary>
		/// Without an exception, text_ stays null, so Init adds no error-display row.
		/// </summary>
		public SpForm() : base(7)
		{
		}

		/// <summary>
		/// Builds text_ for the error-display row. Its parts come in this order: an optional line
		/// 'name,code' from the last HTTP error, then the exception text cut to start at its type
		/// name, plus ',status' for connection and UI exceptions. text_ stays null when th is null.
		/// </summary>
		public SpForm(Exception th) : base(7)
		{
			this.text_ = null;
			if (th != null)
			{
				if (Config.PTW)
				{
					this.text_ = string.Empty;
				}
				if (Http.GetErrorUrl() != null)
				{
					string text = Http.GetErrorUrl();
					// Keeps only the last path segment without its extension, so a URL ending in
					// '/page.ext' yields 'page'. When there is no '/' or '.', the matching cut is
					// skipped.
					int num = text.LastIndexOf('/');
					if (num != -1)
					{
						text = StringEx.SubstringJ(text, num + 1);
					}
					num = text.LastIndexOf('.');
					if (num != -1)
					{
						text = StringEx.SubstringJ(text, 0, num);
					}
					this.text_ = this.text_ + text + "," + Http.GetErrorCode() + "\n";
				}
				string text2 = string.Empty + th;
				string text3 = th.GetType().Name;
				int num2 = text3.LastIndexOf('.');
				if (num2 != -1)
				{
					text3 = StringEx.SubstringJ(text3, num2 + 1);
				}
				// Drops any prefix before the type name in the exception text, so
				// 'Some.Ns.FooException: msg' becomes 'FooException: msg'.
				num2 = text2.IndexOf(text3);
				if (num2 != -1)
				{
					text2 = StringEx.SubstringJ(text2, num2);
				}
				if (th is ConnectionException)
				{
					text2 = text2 + "," + ((ConnectionException)th).GetStatus();
				}
				if (th is UIException)
				{
					text2 = text2 + "," + ((UIException)th).GetStatus();
				}
				this.text_ += text2;
			}
		}

		/// <summary>
		/// Holds one soft-label pair per state_, each entry an index into AppData.softLabels_.
		/// State 0 uses 0 and 1. The send and receive states use index 0 for both, because new
		/// int[2] is zero-filled.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]
		{
			new int[] { 0, 1 },
			new int[2],
			new int[2]
		};

		public override string ToString()
		{
			return $"SpForm:{this.state_}";
		}

		/// <summary>
		/// Order matters here. ChangeState(0) sets the labels, and the order of commands_ defines
		/// the menu order and the select_ indices. The second group (ids 10 and 11) appears only
		/// when APPLI_TYPE is neither 0 nor 1, and its rows interleave with slots 0 and 1.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			this.ChangeState(0);
			bool flag = 0 == Config.APPLI_TYPE || 1 == Config.APPLI_TYPE;
			this.commands_ = new Vector();
			if (!flag)
			{
				this.AddCommand(10, MyFormBase.LT("中断ﾃﾞｰﾀ<0>", "1"));
			}
			this.AddCommand(0, MyFormBase.LT("ｾｰﾌﾞﾃﾞｰﾀ<0>", "1"));
			if (!flag)
			{
				this.AddCommand(11, MyFormBase.LT("中断ﾃﾞｰﾀ<0>", "2"));
			}
			this.AddCommand(1, MyFormBase.LT("ｾｰﾌﾞﾃﾞｰﾀ<0>", "2"));
			// Negative ids are actions rather than slots: -1 sends everything, -2 sends both
			// scratch pads, -3 shows text_ and -4 downloads. AddCommand, Update and
			// MakeSendDataTask all branch on these values.
			this.AddCommand(-1, "全てのﾃﾞｰﾀを送信");
			if (Config.APPLI_TYPE == 0)
			{
				this.AddCommand(-2, "まるごと送信");
			}
			if (this.text_ != null)
			{
				this.AddCommand(-3, "エラー内容を表示する");
			}
			if (Config.DEBUG && !Config.PTW)
			{
				this.AddCommand(-4, "セーブデータを受信する");
			}
			// Builds date_ as year.MM.dd_HH.mm.ss from java.util.Calendar field numbers. The month
			// field is zero-based, hence the +1, and single digits are zero-padded, so month index
			// 0 becomes '01'. Run appends date_ to every upload URL.
			JCalendar jcalendar = JCalendar.GetInstance();
			jcalendar.SetTime(new JDate(JSystem.CurrentTimeMillis()));
			string text = string.Empty + jcalendar.Get(1);
			string text2 = string.Empty + (jcalendar.Get(2) + 1);
			if (StringEx.Length(text2) == 1)
			{
				text2 = "0" + text2;
			}
			string text3 = string.Empty + jcalendar.Get(5);
			if (StringEx.Length(text3) == 1)
			{
				text3 = "0" + text3;
			}
			string text4 = string.Empty + jcalendar.Get(11);
			if (StringEx.Length(text4) == 1)
			{
				text4 = "0" + text4;
			}
			string text5 = string.Empty + jcalendar.Get(12);
			if (StringEx.Length(text5) == 1)
			{
				text5 = "0" + text5;
			}
			string text6 = string.Empty + jcalendar.Get(13);
			if (StringEx.Length(text6) == 1)
			{
				text6 = "0" + text6;
			}
			this.date_ = string.Concat(new object[]
			{
				string.Empty,
				text,
				".",
				text2,
				".",
				text3,
				"_",
				text4,
				".",
				text5,
				".",
				text6,
				string.Empty
			});
			return true;
		}

		/// <summary>
		/// Appends one menu row as a string array. A slot id (&gt;= 0) gives six entries {id,
		/// label, record size, name string, packed int, amount string}, or just {id, label} when
		/// the slot's packed int is -1. A negative id gives {id, label, size}. Rows longer than two
		/// are selectable and drawn dark; two-entry rows are grey and ignored by Update.
		/// </summary>
		internal void AddCommand(int id, string str)
		{
			if (id >= 0)
			{
				// Maps id to its sysSave_ entries and record. Id 11 gives flag true and num 1, so
				// strs[9], strs[7], ints[9] and record 4. Id 0 gives strs[4], strs[2], ints[6] and
				// record 1. The receive path in Update writes the same indices back.
				bool flag = id / 10 == 1;
				int num = id % 10;
				string str2 = this.apdat_.sysSave_.strs[((!flag) ? 4 : 8) + num];
				string text = this.apdat_.sysSave_.strs[((!flag) ? 2 : 6) + num];
				int num2 = this.apdat_.sysSave_.ints[((!flag) ? 6 : 8) + num];
				if (num2 == -1)
				{
					this.commands_.AddElement(new string[]
					{
						JString.ValueOf(id),
						str
					});
					return;
				}
				// The size stays 0 if the store cannot be opened or read, because failures are
				// swallowed. The finally closes the store when it was opened.
				int num3 = 0;
                RecordStore recordStore = null;
				try
				{
					recordStore = RecordStore.OpenRecordStore(0);
					num3 = recordStore.GetRecordSize(((!flag) ? 1 : 3) + num);
				}
				catch (Exception)
				{
				}
				finally
				{
					if (recordStore != null)
					{
						try
						{
							recordStore.CloseRecordStore();
						}
						catch (Exception)
						{
						}
					}
				}
				this.commands_.AddElement(new string[]
				{
					JString.ValueOf(id),
					str,
					JString.ValueOf(num3),
					str2,
					JString.ValueOf(num2),
					text
				});
				return;
			}
			if (id == -1)
			{
				// The total to send is the size of scratch pad 0 for APPLI_TYPE 0, otherwise the
				// sum of every record size. An exception partway through leaves the partial sum.
				int num4 = 0;
                RecordStore recordStore2 = null;
				try
				{
					if (Config.APPLI_TYPE == 0)
					{
						num4 = bririlin.unity.io.ScratchPad.GetSPSize(0);
					}
					else
					{
						recordStore2 = RecordStore.OpenRecordStore(0);
						int numRecords = recordStore2.GetNumRecords();
						for (int i = 0; i < numRecords; i++)
						{
							num4 += recordStore2.GetRecordSize(i);
						}
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					if (recordStore2 != null)
					{
						try
						{
							recordStore2.CloseRecordStore();
						}
						catch (Exception)
						{
						}
					}
				}
				this.commands_.AddElement(new string[]
				{
					JString.ValueOf(id),
					str,
					JString.ValueOf(num4)
				});
				return;
			}
			if (id == -2)
			{
				int num5 = 0;
				try
				{
					// If either scratch pad size call throws, nothing is assigned and the size
					// stays 0.
					num5 = bririlin.unity.io.ScratchPad.GetSPSize(0) + bririlin.unity.io.ScratchPad.GetSPSize(1);
				}
				catch (Exception)
				{
				}
				this.commands_.AddElement(new string[]
				{
					JString.ValueOf(id),
					str,
					JString.ValueOf(num5)
				});
				return;
			}
			// The remaining negative ids (-3, -4) get size -1. The row is then long enough to be
			// selectable, while _draw skips its size text.
			this.commands_.AddElement(new string[]
			{
				JString.ValueOf(id),
				str,
				JString.ValueOf(-1)
			});
		}

		/// <summary>
		/// Runs once per frame and consumes a pending dialog_ result first, then clears it. In
		/// state 0, result 0 records send_, resets the task and starts Run: state 2 for the -4 row,
		/// state 1 otherwise. In states 1 and 2 the dialog is the retry prompt. There, 0 reruns Run
		/// with the unfinished task_, and any other result drops task_ and returns to the menu.
		/// </summary>
		public override bool Update()
		{
			if (this.dialog_ != null)
			{
				if (this.state_ == 0 && this.dialog_.result_ == 0)
				{
					string[] array = (string[])this.commands_.ElementAt(this.select_);
					int num = JInteger.ParseInt(array[0]);
					this.send_ = this.select_;
					this.task_ = null;
					this.taskMax_ = 0;
					if (num == -4)
					{
						this.ChangeState(2);
					}
					else
					{
						this.ChangeState(1);
					}
					this.th_ = new JThread(this);
					this.th_.Start();
				}
				else if (this.state_ == 1 || this.state_ == 2)
				{
					if (this.dialog_.result_ == 0)
					{
						this.th_ = new JThread(this);
						this.th_.Start();
					}
					else
					{
						if (this.task_ != null)
						{
							this.task_.RemoveAllElements();
						}
						this.task_ = null;
						this.ChangeState(0);
					}
				}
				this.dialog_ = null;
			}
			// Frame counter for the dot animation; the modulo keeps it non-negative instead of
			// letting it overflow.
			this.frame_ = (this.frame_ + 1) % 2147483647;
			if (this.state_ == 0)
			{
				if (this.canvas_.CheckKeyRepeat(131072))
				{
					// Adding Size() before the modulo wraps from the first row to the last: with 6
					// rows and select_ 0 the result is 5. Init adds at least three rows, so Size()
					// is above zero.
					this.select_ = (this.select_ - 1 + this.commands_.Size()) % this.commands_.Size();
				}
				else if (this.canvas_.CheckKeyRepeat(524288))
				{
					this.select_ = (this.select_ + 1) % this.commands_.Size();
				}
				else if (this.canvas_.CheckKeyPulse(1048576))
				{
					string[] array = (string[])this.commands_.ElementAt(this.select_);
					// Two-entry rows (empty slots) are ignored.
					if (array.Length > 2)
					{
						string text = string.Empty;
						int num = JInteger.ParseInt(array[0]);
						if (num == -3)
						{
							// Shows text_ from the constructor. This branch is reached only when
							// text_ is non-null, since Init adds the -3 row only then.
							this.canvas_.ImeOnBlock(this.text_, 0, 1);
						}
						else if (num == -4)
						{
							string text2 = null;
							this.canvas_.UpdateSoftLabel();
							// In debug builds, a confirmed dialog (return 4) starts a download
							// with an empty recvDataId_, which Run turns into a request for the
							// default save.bin. Otherwise the input panel asks for a code.
							if (Config.DEBUG)
							{
								Dialog dialog = new Dialog(3, MyFormBase.LT("※デバッグ※"));
								dialog.SetText(MyFormBase.LT("'save.bin'をダウンロードしますか？"));
								int num2 = dialog.Show();
								if (num2 == 4)
								{
									text2 = string.Empty;
								}
								if (text2 != null)
								{
									this.send_ = this.select_;
									this.task_ = null;
									this.taskMax_ = 0;
									this.recvDataId_ = text2;
									this.ChangeState(2);
									this.th_ = new JThread(this);
									this.th_.Start();
									return true;
								}
							}
							if (text2 == null)
							{
								// The callback runs later. A null code only restores the labels. A
								// code starts state 2 with recvDataId_ set, and the finally
								// restores the labels for whatever state_ is then current.
								new InputPanel(BririlinText.LT("受信コードを入力してください"), this.recvDataId_, 12, 0, BririlinText.LT("受信コード")).Show(this.canvas_, delegate(string recvcode)
								{
									try
									{
										if (recvcode != null)
										{
											this.send_ = this.select_;
											this.task_ = null;
											this.taskMax_ = 0;
											this.recvDataId_ = recvcode;
											this.ChangeState(2);
											this.th_ = new JThread(this);
											this.th_.Start();
										}
									}
									finally
									{
										base.SetSoftLabel(AppData.softLabels_[form.SpForm.softLabels_[this.state_][0]], AppData.softLabels_[form.SpForm.softLabels_[this.state_][1]], null, null);
									}
								});
								return true;
							}
						}
						else
						{
							// Send rows only ask for confirmation here; the transfer starts on a
							// later Update when dialog_ comes back with result 0. For slot ids the
							// shown number is num % 10 + 1, so id 11 reads as number 2 of the
							// second group.
							if (num == -1)
							{
								this.ShowDialog("全てのデータを送信します", "はい\tいいえ");
							}
							else if (num == -2)
							{
								this.ShowDialog("まるごと送信します", "はい\tいいえ");
							}
							else
							{
								int num3 = num % 10 + 1;
								if (num / 10 == 1)
								{
									this.ShowDialog(MyFormBase.LT("中断データ<0> を送信します", JString.ValueOf(num3)), "はい\tいいえ");
								}
								else
								{
									this.ShowDialog(MyFormBase.LT("セーブデータ<0> を送信します", JString.ValueOf(num3)), "はい\tいいえ");
								}
							}
							return true;
						}
					}
				}
				else if (this.apdat_.IsPushSoftLabel(1))
				{
					return base.Pop();
				}
			}
			else if (this.state_ == 1)
			{
				// Run clears th_ as its last step, so a non-null th_ means the upload is still
				// running.
				if (this.th_ != null)
				{
					return true;
				}
				if (this.succeed_)
				{
					// Clears the stored error text that MakeSendDataTask sends as 'err=' in the
					// info entry, then saves it. Save failures are ignored, so completion is still
					// reported.
					this.apdat_.sysSave_.strs[10] = string.Empty;
					try
					{
						this.apdat_.SaveSystem();
					}
					catch (Exception)
					{
					}
					Dialog dialog2 = new Dialog(0, "完了");
					dialog2.SetText("送信を完了しました。\nご協力ありがとうございます。\n今後もカイロパークを宜しくお願い致します。");
					dialog2.Show();
					return base.Pop();
				}
				else
				{
					this.ShowDialog("エラーが発生しました\nリトライしますか？", "はい\tいいえ");
				}
			}
			else if (this.state_ == 2)
			{
				if (this.th_ != null)
				{
					return true;
				}
				if (this.succeed_)
				{
					try
					{
						// A package needs at least 7 bytes and the same four leading bytes that
						// MakeSendDataTask writes. After them come a fixed byte, the APPLI_TYPE
						// byte and the kind byte, which is the id that was sent. Any other
						// non-empty reply is stored raw as record 1.
						if (7 <= this.recv_.Length && this.recv_[0] == 115 && this.recv_[1] == 97 && this.recv_[2] == 118 && this.recv_[3] == 101)
						{
							Assets.Scripts.data.MonkeyForBanhao.SaveStreamDownloadData(this.recv_);
							ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(this.recv_);
							byteArrayInputStream.Skip((long)4);
							int num4 = StreamUtil.ReadByte(byteArrayInputStream);
							int num5 = StreamUtil.ReadByte(byteArrayInputStream);
							int num6 = StreamUtil.ReadByte(byteArrayInputStream);
							byte[] array2;
							// A non-negative kind is a single slot. Its data lands in record 1 and
							// updates the sysSave_ entries of slot id 0 (ints[6], strs[2],
							// strs[4]) from the loaded Property.
							if (num6 >= 0)
							{
								array2 = StreamUtil.Read(byteArrayInputStream, true);
								RecordStore.WriteRecord(0, 1, array2);
								try
								{
									Property property = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
									property.Load(array2);
									// Packs the first three ints as a*10000 + b*100 + c, so 3, 5,
									// 12 gives 30512. _draw decodes this with /10000, %10000/100
									// and %100, so b and c must stay below 100.
									this.apdat_.sysSave_.ints[6] = property.ints[0] * 100 * 100 + property.ints[1] * 100 + property.ints[2];
									this.apdat_.sysSave_.strs[2] = JString.ValueOf(StreamUtil.ReadLong(new ByteArrayInputStream(property.bins[0])));
									this.apdat_.sysSave_.strs[4] = property.strs[0];
									this.apdat_.SaveSystem();
								}
								catch (Exception)
								{
								}
							}
							// Kind -1 mirrors the -1 send. APPLI_TYPE 0 restores scratch pad 0;
							// otherwise one block is read per existing local record, in record
							// order, so the local store must have as many records as were sent.
							if (num6 == -1)
							{
								if (0 == Config.APPLI_TYPE)
								{
									array2 = StreamUtil.Read(byteArrayInputStream, true);
									bririlin.unity.io.ScratchPad.WriteByteArray(0, 0, array2);
								}
								else
								{
                                    RecordStore recordStore = null;
									try
									{
										recordStore = RecordStore.OpenRecordStore(0);
										int numRecords = recordStore.GetNumRecords();
										for (int i = 0; i < numRecords; i++)
										{
											array2 = StreamUtil.Read(byteArrayInputStream, true);
											recordStore.WriteRecord(i, array2);
											if (i != 0)
											{
												try
												{
													Property property2 = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
													property2.Load(array2);
													// Records 1 to 4 map back to sysSave_ as in
													// AddCommand: record 1 to slot 0, 2 to slot 1, 3 to
													// second-group slot 0 and 4 to second-group slot 1.
													// Record 0 is written but not parsed, and a Property
													// error skips only that record.
													bool flag = i == 3 || i == 4;
													int num7 = (i == 3 || i == 1) ? 0 : 1;
													this.apdat_.sysSave_.ints[((!flag) ? 6 : 8) + num7] = property2.ints[0] * 100 * 100 + property2.ints[1] * 100 + property2.ints[2];
													this.apdat_.sysSave_.strs[((!flag) ? 2 : 6) + num7] = JString.ValueOf(property2.lngs[0]);
													this.apdat_.sysSave_.strs[((!flag) ? 4 : 8) + num7] = property2.strs[0];
												}
												catch (Exception)
												{
												}
											}
										}
									}
									finally
									{
										if (recordStore != null)
										{
											recordStore.CloseRecordStore();
										}
										recordStore = null;
									}
									try
									{
										this.apdat_.SaveSystem();
									}
									catch (Exception)
									{
									}
								}
							}
							// Kind -2 restores both scratch pads in the order MakeSendDataTask
							// wrote them.
							if (num6 == -2)
							{
								array2 = StreamUtil.Read(byteArrayInputStream, true);
								bririlin.unity.io.ScratchPad.WriteByteArray(0, 0, array2);
								array2 = StreamUtil.Read(byteArrayInputStream, true);
								bririlin.unity.io.ScratchPad.WriteByteArray(1, 0, array2);
							}
							byteArrayInputStream.Close();
						}
						else
						{
							// An empty reply, including a reported size of 0, is reported as not
							// found and returns to the menu instead of popping the form.
							if (this.recv_.Length == 0)
							{
								Dialog dialog3 = new Dialog(0, "失敗");
								dialog3.SetText("ファイルが見つかりません。");
								dialog3.Show();
								this.ChangeState(0);
								return true;
							}
							RecordStore.WriteRecord(0, 1, this.recv_);
							try
							{
								Property property3 = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
								property3.Load(this.recv_);
								this.apdat_.sysSave_.ints[6] = property3.ints[0] * 100 * 100 + property3.ints[1] * 100 + property3.ints[2];
								this.apdat_.sysSave_.strs[2] = JString.ValueOf(StreamUtil.ReadLong(new ByteArrayInputStream(property3.bins[0])));
								this.apdat_.sysSave_.strs[4] = property3.strs[0];
								this.apdat_.SaveSystem();
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
						// Errors from parsing or writing storage return to the menu rather than
						// offering a retry.
						Dialog dialog5 = new Dialog(0, "失敗");
						dialog5.SetText("受信データの書き込みに失敗しました。");
						dialog5.Show();
						this.ChangeState(0);
						return true;
					}
					Dialog dialog4 = new Dialog(0, "完了");
					dialog4.SetText("受信完了しました。");
					dialog4.Show();
					return base.Pop();
				}
				else
				{
					this.ShowDialog("エラーが発生しました\nリトライしますか？", "はい\tいいえ");
				}
			}
			return true;
		}

		/// <summary>
		/// Centers a 240 by 240 drawing area in the game view, so a 480 by 320 view gives origin
		/// (120, 40). The finally resets the origin even if drawing throws.
		/// </summary>
		public override void Draw(Graphics g)
		{
			int num = 0;
			int num2 = 0;
			num += (this.view_.GetGameWidth() - 240) / 2;
			num2 += (this.view_.GetGameHeight() - 240) / 2;
			g.SetOrigin(num, num2);
			try
			{
				this._draw(g);
			}
			finally
			{
				g.SetOrigin(0, 0);
			}
		}

		/// <summary>
		/// Draws only while this form is on top. The window height starts at 48 and adds 35 per
		/// slot row and 19 per other row, so four slots plus two actions give 48 + 140 + 38 = 226.
		/// </summary>
		private void _draw(Graphics g)
		{
			if (!this.apdat_.IsTopForm(this))
			{
				return;
			}
			GameForm.width_ = this.view_.GetGameWidth();
			GameForm.height_ = this.view_.GetGameHeight();
			int num = 48;
			for (int i = 0; i < this.commands_.Size(); i++)
			{
				string[] array = (string[])this.commands_.ElementAt(i);
				int num2 = JInteger.ParseInt(array[0]);
				if (num2 >= 0)
				{
					num += 35;
				}
				else
				{
					num += 19;
				}
			}
			int[] array2 = null;
			try
			{
				int num3 = (240 - GameForm.height_) / 2;
				array2 = base.DrawWindow2(g, 220, num, "セーブデータの送信", 6, 6, 21, 80, MyFormBase.WNDFLAG_BOX);
			}
			catch (Exception)
			{
				// If DrawWindow2 throws, the window box is computed by hand: 220 wide from x 10,
				// centred vertically around 120, with the same inner margins.
				array2 = new int[MyFormBase.WNDRET_BOX_END];
				array2[MyFormBase.WNDRET_TOP] = 120 - num / 2 + 15;
				array2[MyFormBase.WNDRET_LEFT] = 10;
				array2[MyFormBase.WNDRET_RIGHT] = array2[MyFormBase.WNDRET_LEFT] + 220;
				array2[MyFormBase.WNDRET_BOTTOM] = array2[MyFormBase.WNDRET_TOP] + num - 15;
				array2[MyFormBase.WNDRET_BOX_LEFT] = array2[MyFormBase.WNDRET_LEFT] + 6;
				array2[MyFormBase.WNDRET_BOX_RIGHT] = array2[MyFormBase.WNDRET_RIGHT] - 6;
				array2[MyFormBase.WNDRET_BOX_TOP] = array2[MyFormBase.WNDRET_TOP] + 6;
				array2[MyFormBase.WNDRET_BOX_BOTTOM] = array2[MyFormBase.WNDRET_BOTTOM] - 21;
			}
			int x = array2[MyFormBase.WNDRET_BOX_LEFT] + 10;
			int num4 = 0;
			num4 = array2[MyFormBase.WNDRET_BOX_TOP] + 6;
			if (this.state_ == 0)
			{
				int j = 0;
				// Each slot row takes two text lines (16 extra pixels), and each separator adds 3
				// more. The highlight, touch area and text positions all follow num4 as it
				// advances.
				while (j < this.commands_.Size())
				{
					string[] array3 = (string[])this.commands_.ElementAt(j);
					bool flag = array3.Length > 2;
					int num5 = JInteger.ParseInt(array3[0]);
					string text = array3[1];
					int num6 = array2[MyFormBase.WNDRET_BOX_LEFT] + 10;
					int num7 = array2[MyFormBase.WNDRET_BOX_RIGHT] - array2[MyFormBase.WNDRET_BOX_LEFT] - 20;
					int num8 = 0;
					if (num5 >= 0)
					{
						num8 += 16;
					}
					if (this.select_ == j)
					{
						g.SetColor(200, 200, 255);
						g.FillRect(num6 - 6, num4 - 2, num7 + 12, num8 + 16);
					}
					// Registers a touch area whose type carries the row index j in its low bits.
					// GetTouchValue and SetTouchValue mask those bits away to recognise it.
					GameView.AddTouch(g, 3, num6 - 6, num4 - 2, num7 + 12, 16, 131072 | j, TouchOption.Create().Margin(0, 0, 10, num8 + 10));
					if (flag)
					{
						g.SetColor(30, 30, 30);
					}
					else
					{
						g.SetColor(128, 128, 128);
					}
					if (num5 >= 0)
					{
						// An empty slot's label is moved down 10 pixels to sit in the middle of
						// its two-line row.
						g.DrawString(text, x + 20, num4 + ((!flag) ? 10 : 0));
					}
					else
					{
						g.DrawString(text, x, num4);
					}
					if (flag && JInteger.ParseInt(array3[2]) != -1)
					{
						// Rounds the byte size up to whole kilobytes, so 1 gives 1k, 1024 gives 1k
						// and 1025 gives 2k. Rows with size -1 show nothing.
						g.DrawString((JInteger.ParseInt(array3[2]) + 1023) / 1024 + "k", array2[MyFormBase.WNDRET_BOX_RIGHT] - 10, num4, 4);
					}
					if (num5 >= 0)
					{
						int num9 = num6 + 20 + 60;
						int num10 = array2[MyFormBase.WNDRET_BOX_RIGHT] - 10 - 24;
						g.DrawString((!flag) ? string.Empty : array3[3], num9 + (num10 - num9) / 2, num4, 2);
					}
					int num11 = num4 - 2;
					if (num5 >= 0)
					{
						num11 += 8;
					}
					if (num5 >= 0)
					{
						num4 += 16;
						try
						{
							// The icon is chosen by num5 / 10, so the two slot groups get
							// different icons. Drawing errors are ignored.
							this.apdat_.resCom_.DrawSeb(g, (float)(x - 1), (float)(num4 - 8), 247, num5 / 10);
						}
						catch (Exception)
						{
						}
						if (flag)
						{
							// Unpacks the value written on receive: 30512 gives 3 and 5, which are
							// displayed as 4 and 6 after adding one to each.
							int num12 = JInteger.ParseInt(array3[4]);
							int num13 = num12 / 10000;
							int num14 = num12 % 10000 / 100;
							int num15 = num12 % 100;
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+2"), MyFormBase.LT("<0>年<1>月", StringUtil.FormatString(JString.ValueOf(num13 + 1), 2, ' ') + "\t" + StringUtil.FormatString(JString.ValueOf(num14 + 1), 2, ' ', false)), x + 24 + 66 - 72, num4);
							// Shows the amount string with comma grouping and the
							// AppData.YEN_STR_LAN suffix, right-aligned at the box edge.
							g.DrawString(AppData.CommaSeparate(JLong.ParseLong(array3[5])) + AppData.YEN_STR_LAN, array2[MyFormBase.WNDRET_BOX_RIGHT] - 10, num4, 4);
						}
					}
					if (this.select_ == j && this.Active())
					{
						try
						{
							this.apdat_.resCom_.seb[8].Draw(g, (float)(num6 - 8), (float)(num11 + 9), this.apdat_.resCom_.img, -1);
						}
						catch (Exception)
						{
						}
						try
						{
							this.apdat_.resCom_.seb[8].Frame();
						}
						catch (Exception)
						{
						}
					}
					if (j < this.commands_.Size() - 1)
					{
						g.SetColor(Graphics.GetColorOfRGB(206, 187, 153));
						g.DrawLine(array2[MyFormBase.WNDRET_BOX_LEFT] + 2, num4 + 15, array2[MyFormBase.WNDRET_BOX_RIGHT] - 3, num4 + 15, 1f);
						num4 += 3;
					}
					j++;
					num4 += 16;
				}
				num4 = MyFormBase.GetBoxFooterY(array2[MyFormBase.WNDRET_BOX_BOTTOM]);
				g.SetColor(11, 11, 11);
				string text2 = "送る内容を選んでください";
				// The footer text changes when TitleForm reports a failed load.
				if (TitleForm.nowLoadFailed_)
				{
					text2 = "「戻る」でアプリが終了します";
				}
				g.DrawString(text2, 120, num4, 2);
				return;
			}
			if (this.state_ == 1)
			{
				num4 = array2[MyFormBase.WNDRET_BOX_TOP] + (array2[MyFormBase.WNDRET_BOX_BOTTOM] - array2[MyFormBase.WNDRET_BOX_TOP] - 28) / 2;
				Font font = g.GetFont(null);
				g.SetColor(30, 30, 30);
				string text3 = MyFormBase.LT("データの送信中");
				string text4 = string.Empty;
				// Animates 0 to 3 dots: a frame_ % 16 of 0-4 gives none, 5-8 gives one, 9-12 gives
				// two and 13-15 gives three.
				for (int k = 4; k < this.frame_ % 16; k += 4)
				{
					text4 += ".";
				}
				int num16 = 0;
				if (this.taskMax_ != 0)
				{
					// The percentage counts finished task entries, so taskMax_ 3 with 1 left gives
					// (3 - 1) * 100 / 3 = 66. It stays 0 while taskMax_ is unset.
					num16 = (this.taskMax_ - ((this.task_ == null) ? 0 : this.task_.Size())) * 100 / this.taskMax_;
				}
				g.DrawString(string.Concat(new object[]
				{
					text3,
					text4,
					string.Empty
				}), (float)(105.0 - (double)font.StringWidthF(text3) / 2.0), (float)num4);
				g.DrawString(num16 + string.Empty + "%", (float)(105.0 + (double)font.StringWidthF(text3) / 2.0 + 19.0), (float)num4);
				text3 = "電源キーを押さないでください。";
				g.DrawString(text3, 120, num4 + 16, 2);
				return;
			}
			if (this.state_ == 2)
			{
				num4 = array2[MyFormBase.WNDRET_BOX_TOP] + (array2[MyFormBase.WNDRET_BOX_BOTTOM] - array2[MyFormBase.WNDRET_BOX_TOP] - 28) / 2;
				Font font2 = g.GetFont(null);
				g.SetColor(30, 30, 30);
				string text5 = "データの受信中";
				string text6 = string.Empty;
				for (int l = 4; l < this.frame_ % 16; l += 4)
				{
					text6 += ".";
				}
				int num17 = 0;
				if (this.taskMax_ != 0)
				{
					num17 = (this.taskMax_ - ((this.task_ == null) ? 0 : this.task_.Size())) * 100 / this.taskMax_;
				}
				g.DrawString(text5 + text6 + string.Empty, (float)(105.0 - (double)font2.StringWidthF(text5) / 2.0), (float)num4);
				g.DrawString(num17 + string.Empty + "%", (float)(105.0 + (double)font2.StringWidthF(text5) / 2.0 + 19.0), (float)num4);
				text5 = "電源キーを押さないでください。";
				g.DrawString(text5, 120, num4 + 16, 2);
			}
		}

		public override bool Resume()
		{
			return true;
		}

		public override bool Finish()
		{
			return true;
		}

		/// <summary>
		/// Every state change goes through here so the soft labels follow softLabels_[state].
		/// </summary>
		private void ChangeState(int state)
		{
			this.state_ = state;
			this.SetSoftLabel();
		}

		private void SetSoftLabel()
		{
			int[] array = form.SpForm.softLabels_[this.state_];
			if (array == null)
			{
				return;
			}
			int num = array[0];
			int num2 = array[1];
			this.SetSoftLabel(AppData.softLabels_[num], AppData.softLabels_[num2], null, null);
		}

		/// <summary>
		/// With resCom_ loaded, the message is pushed through the base class. Otherwise a blocking
		/// Dialog is shown. When buttons contain a tab (two choices), its answer becomes dialog_
		/// for the next Update: a return of 4 becomes result 0, anything else 1. Single-button
		/// messages set no dialog_.
		/// </summary>
		internal void ShowDialog(string text, string buttons)
		{
			if (this.apdat_.resCom_ != null)
			{
				base.Push(text, buttons);
				return;
			}
			int num = 0;
			if (buttons.IndexOf('\t') != -1)
			{
				num = 3;
			}
			Dialog dialog = new Dialog(num, "メッセージ");
			dialog.SetText(text);
			int num2 = dialog.Show();
			if (num == 3)
			{
				this.dialog_ = new SubForm(1);
				if (num2 == 4)
				{
					this.dialog_.result_ = 0;
					return;
				}
				this.dialog_.result_ = 1;
			}
		}

		/// <summary>
		/// Worker body on th_, choosing upload or download from state_. It leaves succeed_ set and
		/// clears th_ last, so Update inspects succeed_ only after it is final. Any exception,
		/// including the checks below, just marks failure. Finished task_ entries stay removed, so
		/// a retry resumes from the first unfinished one.
		/// </summary>
		public void Run()
		{
			try
			{
				JThread.Sleep((long)100);
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			try
			{
				if (this.state_ == 1)
				{
					string text = Config.URL_SP + "&ver=" + 300;
					if (this.task_ == null)
					{
						this.MakeSendDataTask();
					}
					// An entry is removed only after Http.Connect returns, so a failed chunk stays
					// first in task_ and is resent on retry. array[0] is nulled to release the
					// chunk's bytes.
					while (this.task_.Size() > 0)
					{
						object[] array = (object[])this.task_.ElementAt(0);
						Http.Connect(string.Concat(new object[]
						{
							text,
							"&file=",
							array[1],
							"&index=",
							array[2],
							"&date=(",
							this.date_,
							")"
						}), (byte[])array[0], true);
						array[0] = null;
						this.task_.RemoveElementAt(0);
					}
				}
				else if (this.state_ == 2)
				{
					string text2 = Config.URL_SP + "&ver=" + 300;
					// An empty recvDataId_ requests the default save.bin; otherwise the code names
					// the file.
					if (StringEx.Length(this.recvDataId_) == 0)
					{
						text2 += "&load=save.bin";
					}
					else
					{
						text2 = text2 + "&load=" + this.recvDataId_ + ".bin";
					}
					// Only the first attempt queries the size and plans the chunks. A retry keeps
					// recv_ and the remaining task_.
					if (this.task_ == null)
					{
						byte[] array2 = Http.Connect(text2 + "&size=1", null, false);
						// A reply starting with these two bytes is treated as an error, as is a
						// negative size.
						if (1 < array2.Length && array2[0] == 78 && array2[1] == 71)
						{
							throw new System.IO.IOException();
						}
						int num = JInteger.ParseInt(JString.New(array2));
						if (num < 0)
						{
							throw new System.IO.IOException();
						}
						this.task_ = new Vector();
						// Splits the size into 5,120,000-byte ranges, so 12,000,000 bytes gives
						// (0, 5120000), (5120000, 5120000) and (10240000, 1760000). A size of 0
						// yields no ranges and an empty recv_.
						for (int num2 = 0; num2 < num; num2 += 5120000)
						{
							int num3 = 5120000;
							if (num2 + num3 > num)
							{
								num3 = num - num2;
							}
							this.task_.Add(new int[]
							{
								num2,
								num3
							});
						}
						this.taskMax_ = this.task_.Size();
						this.recv_ = new byte[num];
					}
					while (this.task_.Size() > 0)
					{
						int[] array3 = (int[])this.task_.ElementAt(0);
						byte[] array4 = Http.Connect(string.Concat(new object[]
						{
							text2,
							"&pos=",
							array3[0],
							"&len=",
							array3[1]
						}), null, false);
						if (1 < array4.Length && array4[0] == 78 && array4[1] == 71)
						{
							throw new System.IO.IOException();
						}
						// Rejects a chunk longer than requested, or one that would overrun recv_,
						// before copying it into place. A shorter chunk is accepted and leaves the
						// rest of its range zero.
						if (array4.Length > array3[1] || array3[0] + array4.Length > this.recv_.Length)
						{
							throw new System.IO.IOException();
						}
						JSystem.Arraycopy(array4, 0, this.recv_, array3[0], array4.Length);
						this.task_.RemoveElementAt(0);
					}
					// After a code-based download succeeds, a delete request is sent for that
					// file. The default file is not deleted.
					if (StringEx.Length(this.recvDataId_) > 0)
					{
						Http.Connect(string.Concat(new object[]
						{
							Config.URL_SP,
							"&ver=",
							300,
							"&delete=",
							this.recvDataId_,
							".bin"
						}), null, true);
					}
				}
				this.succeed_ = true;
			}
			catch (Exception ex)
			{
				this.succeed_ = false;
				if (Config.PRINT)
				{
					Log.Info(ex);
				}
			}
			this.th_ = null;
		}

		/// <summary>
		/// Builds the upload queue for the row at send_. Entry 0 is an 'info' text holding the
		/// platform, version, stored error and a kind word. The rest are 'save' chunks of one
		/// binary stream: four header bytes, a fixed byte, the APPLI_TYPE byte, the kind byte and
		/// the data. The receive path in Update reads the same layout.
		/// </summary>
		internal void MakeSendDataTask()
		{
			string[] array = (string[])this.commands_.ElementAt(this.send_);
			int num = JInteger.ParseInt(array[0]);
			string text = string.Concat(new object[]
			{
				"dev=",
				this.apdat_.platform_,
				"\nver",
				300,
				"\nerr=",
				this.apdat_.sysSave_.strs[10],
				"\n"
			});
			if (num == -1)
			{
				text += "system";
			}
			else if (num == -2)
			{
				text += "all";
			}
			else if (num / 10 == 1)
			{
				// Slot ids become 'auto' or 'save' plus a number, so id 11 gives 'auto2' and id 0
				// gives 'save1'.
				text = text + "auto" + (num % 10 + 1);
			}
			else
			{
				text = text + "save" + (num % 10 + 1);
			}
			ByteListOutputStream byteListOutputStream = new ByteListOutputStream();
			StreamUtil.WriteByte(byteListOutputStream, 115);
			StreamUtil.WriteByte(byteListOutputStream, 97);
			StreamUtil.WriteByte(byteListOutputStream, 118);
			StreamUtil.WriteByte(byteListOutputStream, 101);
			StreamUtil.WriteByte(byteListOutputStream, 48);
			StreamUtil.WriteByte(byteListOutputStream, (sbyte)Config.APPLI_TYPE);
			if (num >= 0)
			{
				bool flag = num / 10 == 1;
				int record = num % 10;
				try
				{
					byte[] array2 = RecordStore.ReadRecord(0, ((!flag) ? 1 : 3) + record);
					StreamUtil.WriteByte(byteListOutputStream, (sbyte)num);
					StreamUtil.Write(byteListOutputStream, array2, true);
				}
				catch (Exception ex)
				{
					// If the slot record cannot be read, the failure is noted in the info text and
					// the whole store is sent instead, as with -1.
					text = text + "\nfailed-read[" + ex + "]";
					num = -1;
				}
			}
			// Kind byte -1 is followed by scratch pad 0 for APPLI_TYPE 0, or otherwise by one
			// block per record from record 0 up.
			if (num == -1)
			{
				StreamUtil.WriteByte(byteListOutputStream, (sbyte)num);
				if (0 == Config.APPLI_TYPE)
				{
					byte[] array3 = bririlin.unity.io.ScratchPad.ReadByteArray(0, 0, bririlin.unity.io.ScratchPad.GetSPSize(0));
					StreamUtil.Write(byteListOutputStream, array3, true);
				}
				else
				{
                    RecordStore recordStore = null;
					try
					{
						recordStore = RecordStore.OpenRecordStore(0);
						int numRecords = recordStore.GetNumRecords();
						for (int i = 0; i < numRecords; i++)
						{
							StreamUtil.Write(byteListOutputStream, recordStore.ReadRecord(i), true);
						}
					}
					finally
					{
						if (recordStore != null)
						{
							recordStore.CloseRecordStore();
						}
						recordStore = null;
					}
				}
			}
			if (num == -2)
			{
				StreamUtil.WriteByte(byteListOutputStream, (sbyte)num);
				byte[] array4 = null;
				array4 = bririlin.unity.io.ScratchPad.ReadByteArray(0, 0, bririlin.unity.io.ScratchPad.GetSPSize(0));
				StreamUtil.Write(byteListOutputStream, array4, true);
				array4 = null;
				array4 = bririlin.unity.io.ScratchPad.ReadByteArray(1, 0, bririlin.unity.io.ScratchPad.GetSPSize(1));
				StreamUtil.Write(byteListOutputStream, array4, true);
			}
			this.task_ = new Vector();
			this.task_.Add(new object[]
			{
				StringEx.GetBytes(text),
				"info",
				"0"
			});
			int num2 = 0;
			int num3 = 0;
			// Chunks the stream into 5,120,000-byte pieces indexed from 0. A 6,000,000-byte stream
			// gives pieces of 5,120,000 and 880,000 bytes, so with the info entry taskMax_ is 3.
			while (num2 < byteListOutputStream.Size())
			{
				int num4 = byteListOutputStream.Size() - num2;
				if (num4 > 5120000)
				{
					num4 = 5120000;
				}
				this.task_.Add(new object[]
				{
					byteListOutputStream.ToByteArray(num2, num4),
					"save",
					JString.ValueOf(num3)
				});
				num2 += 5120000;
				num3++;
			}
			this.taskMax_ = this.task_.Size();
		}

		/// <summary>
		/// The touch type keeps only its upper 16 bits, so 131072 | j is recognised as a row touch
		/// for any row j. Reading returns the current selection, and writing sets select_.
		/// </summary>
		public override int GetTouchValue(int type, int index)
		{
			type = (int)((long)type & -65536L);
			if (131072 != type)
			{
				return base.GetTouchValue(type, index);
			}
			return this.select_;
		}

		public override void SetTouchValue(int type, int value)
		{
			type = (int)((long)type & -65536L);
			if (131072 != type)
			{
				base.SetTouchValue(type, value);
				return;
			}
			this.select_ = value;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private const int STATE_MAIN = 0;

		private const int STATE_SEND = 1;

		private const int STATE_RECV = 2;

		private int frame_;

		private int page_;

		/// <summary>
		/// Error report built by the constructor; null hides the error row.
		/// </summary>
		private string text_;

		private string date_;

		/// <summary>
		/// Outcome of the last Run; Update reads it only once th_ is null.
		/// </summary>
		private bool succeed_;

		private int state_;

		private Vector commands_;

		private int select_;

		/// <summary>
		/// Index into commands_ of the row whose data MakeSendDataTask packs; it is fixed when a
		/// transfer starts.
		/// </summary>
		private int send_;

		private JThread th_;

		/// <summary>
		/// Pending work: object[] {bytes, file, index} entries when sending, int[] {pos, len}
		/// entries when receiving. Run drains it, and Draw derives the progress from its size.
		/// </summary>
		private Vector task_;

		private byte[] recv_;

		private int taskMax_;

		/// <summary>
		/// Download code, where empty means the default file. It starts empty because Run takes its
		/// length.
		/// </summary>
		private string recvDataId_ = string.Empty;
	}
}
