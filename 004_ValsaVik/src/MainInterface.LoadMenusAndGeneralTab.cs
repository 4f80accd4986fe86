/*
 * Startup configures the menus by app mode, starts a background named-pipe listener that brings
 * this window forward when a client connects, runs the auto-updater, and reads the registry-stored
 * licence to set feature flags and drop tabs. The remaining handlers serve the tray and menus,
 * reload the event-cloud event list on a pool thread while the calling thread keeps pumping
 * messages, import and export settings as XML, and add, edit, remove or restyle image sources.
 * Settings live in the static ConfigManager, and most edits are persisted with
 * ConfigManager.SaveToRegistry. Code running off the UI thread reaches controls through Invoke.
 */
using Motorola.Snapi;
using Newtonsoft.Json;
using LogicNP.CryptoLicensing;
using ValsaVik.Classes;
using ValsaVik.Common;
using ValsaVik.Common.AutoUpdater;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.Forms;
using ValsaVik.SocialNetworking;
using PictureAlbum.Model;
using PictureAlbum.View;
using PictureAlbum.ViewModel;
using QRCoder;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace ValsaVik
{
	public partial class MainInterface : Form
	{
		/// <summary>
		/// Order matters: the licence block sets the ConfigManager feature flags that the tab
		/// removals at the end read. If the licence does not load, or throws, those flags keep
		/// whatever values ConfigManager already held.
		/// </summary>
		private void MainInterface_Load(object sender, EventArgs e)
		{
			// Import, export and toolStripMenuItem2 are visible only in DeviceServer mode.
			importToolStripMenuItem.Visible = ValsaVik.Classes.ConfigManager.AppMode == ValsaVik.Classes.AppModes.DeviceServer;
			exportToolStripMenuItem.Visible = ValsaVik.Classes.ConfigManager.AppMode == ValsaVik.Classes.AppModes.DeviceServer;
			toolStripMenuItem2.Visible = ValsaVik.Classes.ConfigManager.AppMode == ValsaVik.Classes.AppModes.DeviceServer;

			// Outside EventCloudServer mode the auto-start submenu is disabled, but its check
			// states below are still loaded from ConfigManager.
			if (ValsaVik.Classes.ConfigManager.AppMode != ValsaVik.Classes.AppModes.EventCloudServer)
				tsmiAutoStart.Enabled = false;

			tsmiAutostartEnabled.Checked = ValsaVik.Classes.ConfigManager.AutoStartEnabled;
			tsmiAutostartGalleryUpload.Checked = ValsaVik.Classes.ConfigManager.AutoStartGalleryUpload;
			tsmiAutoStartIgnoreValidationErrors.Checked = ValsaVik.Classes.ConfigManager.AutoStartIgnoreValidationErrors;

			RefreshInstagramLogout();

			// The listener runs on a pool thread for the life of the process, and the loop has no
			// exit. Each pass accepts one client, then disposes the pipe and creates a new one.
			// Every connection therefore raises the balloon once. The pipe is out-only, so nothing
			// is read from the client.
			System.Threading.ThreadPool.QueueUserWorkItem(p =>
			{
				while (true)
				{
					try
					{
						using (NamedPipeServerStream pipeServer = new NamedPipeServerStream("valsavik_pipe", PipeDirection.Out))
						{
							// Blocks this pool thread until a client connects.
							pipeServer.WaitForConnection();

							// The window is shown from the UI thread; from this one it hangs under Mono.
							Invoke(new MethodInvoker(delegate()
							{
								trayIcon.BalloonTipIcon = ToolTipIcon.Info;
								trayIcon.BalloonTipTitle = "CyriVik Social";
								trayIcon.BalloonTipText = "CyriVik Social is already running.";
								// Keeps the balloon visible for 5000 ms.
								trayIcon.ShowBalloonTip(5000);
								ShowInterface();
							}));
						}
					}
					catch
					{
					}

					// Also after a failure (another window of this process holds the pipe), so the loop never spins.
					Thread.Sleep(500);
				}
			});

			// The title and updater steps have their own try, so a failure here is swallowed and
			// the licence check below still runs.
			try
			{
				// Turns off WinForms detection of control access from non-UI threads, for every
				// control in the process.
				Control.CheckForIllegalCrossThreadCalls = false;
				Text = string.Format("CyriVik Social - Device Server v{0} {1}", ApplicationAttributes.AssemblyVersion, "");
				if (ConfigManager.StagingMode)
					Text = Text + " (Staging)";

				// The tray tooltip mirrors the final window title.
				trayIcon.Text = Text;

				// The PC mode tab is removed on every start, whatever the licence says.
				mainTabControl.TabPages.Remove(tabPagePCMode);

				// The saved setting wins. A blank or whitespace-only value falls back to the
				// built-in URL.
				string updateConfigUrl = ValsaVik.Properties.Settings.Default.AutoUpdateConfigUrl;
				if (string.IsNullOrWhiteSpace(updateConfigUrl))
					updateConfigUrl = "http://vendor.example/Updates/UpdateVersionPPS.xml";

				var autoUpdater = new AutoUpdater("CyriVik Social - Device Server", updateConfigUrl);
				// When an update finishes downloading, autoUpdater1_UpdateDownloaded launches it
				// and exits.
				autoUpdater.UpdateDownloaded += autoUpdater1_UpdateDownloaded;
				// The updater can close the app by clicking the Exit item, which sets isExiting
				// before Close.
				autoUpdater.StopApplication += (s, args) => exitToolStripMenuItem.PerformClick();
				autoUpdater.TryUpdate();
			}
			catch
			{
				// Ignore any error
			}

			// The privacy tab is removed on every start.
			mainTabControl.TabPages.Remove(tabPrivacy);

			// Check license
			try
			{
				// Reads the licence stored in the registry and checks it with
				// Program.ValidationKey.
				var license = new CryptoLicense(LicenseStorageMode.ToRegistry, Program.ValidationKey);
				license.LicenseServiceURL = LicServiceUrl;
				// Nothing in this block runs unless the licence loads and carries features.
				// Otherwise no tab is removed here and no flag is set.
				if (license.Load() && license.HasFeatures)
				{
					// Feature1 and Feature2 together keep everything, and Feature3 changes nothing
					// in this check. If either of the first two is missing, the locked-down branch
					// runs. For example, a licence with only Feature1 and Feature3 loses the
					// Surveys, MMS and Overlay tabs.
					if (license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature1, true) && license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature2, true) && license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature3, true))
					{
					}
					else
					{
						if (license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature1, true) && license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature2, true))
						{
						}
						else
						{
							// Not licensed
							mainTabControl.TabPages.Remove(tabPageSurveys);
							mainTabControl.TabPages.Remove(tabPageMms);
							mainTabControl.TabPages.Remove(tabPageOverlay);
							// Disabling data capture is saved to the registry, not only shown in
							// the UI, so it persists beyond this session.
							ValsaVik.Classes.DataCaptureSettingsManager dataCaptureSettingsManager = new ValsaVik.Classes.DataCaptureSettingsManager();
							dataCaptureSettingsManager.dataCapturingEnabled = false;
							dataCaptureSettingsManager.SaveToRegistry();
							checkBoxEnableDataCapture.Enabled = false;
							checkBoxEnableMms.Enabled = false;
							checkBoxEnableOverlay.Enabled = false;
							checkBoxEnablePhotoFilters.Enabled = false;
							checkBoxEnableDataCapture.Checked = false;
							checkBoxEnableMms.Checked = false;
							checkBoxEnableOverlay.Checked = false;
							checkBoxEnablePhotoFilters.Checked = false;
							chkEnableInstagram.Enabled = false;
							chkEnableInstagram.Checked = false;
							// Instagram is switched off in its manager as well as in the checkbox.
							ConfigManager.InstagramManager.InstagramEnabled = false;
						}
					}

					if (license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature4, true))
					{
						// Feature4 can only turn NoSharingRestrictions on. This code never resets
						// it to false.
						ConfigManager.NoSharingRestrictions = true;
					}

					// The feature switches come from the licence alone, never from stored settings.
					ConfigManager.IsMicrositeEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature5, true);
					ConfigManager.IsPhotoshopEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature6, true);
					ConfigManager.IsMosaicEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature7, true);
					ConfigManager.CommandFileEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature8, true);
					ConfigManager.BarcodeScanningEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature9, true);
					ConfigManager.IsPhotoModeEnabled = license.IsFeaturePresent(LogicNP.CryptoLicensing.LicenseFeatures.Feature10, true);

					// Activation details are filled in only in DeviceServer mode. Any exception
					// while reading them leaves the labels as they were.
					try
					{
						if (ValsaVik.Classes.ConfigManager.AppMode == ValsaVik.Classes.AppModes.DeviceServer)
						{
							lblActivations.Text = string.Format("You have activated ValsaVik on {0} machine(s).", license.GetCurrentActivationCount());
							// A licence whose DateExpires is DateTime.MaxValue shows its
							// generation date plus 365 days instead of an expiry.
							lblSubscription.Text = string.Format("You able eligible for upgrades until {0}. (ID {1})", license.DateExpires == DateTime.MaxValue ? license.DateGenerated.AddDays(365).ToShortDateString() : license.DateExpires.ToShortDateString(), license.ID);
							// The renewal link carries the licence ID in its query string.
							btnRenew.Tag = string.Format("http://vendor.example/LicRenew.aspx?LICKEY={0}", license.ID);
							lblLicInfo.Text = license.UserData;
						}
					}
					catch (Exception)
					{
						// Ignore
					}
				}
				else
				{
					// Not licensed
				}
			}
			catch (Exception exc)
			{
				// Startup continues after this message. The tab removal below then uses the flag
				// values as they stand.
				MessageBox.Show("Feature activation failed: " + exc.Message, "Feature activation Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			// Each tab is removed according to its flag. For example, a licence without Feature5
			// loses the Microsites tab.
			if (!ConfigManager.IsMicrositeEnabled)
				mainTabControl.TabPages.Remove(tabPageMicrosites);
			if (!ConfigManager.IsPhotoshopEnabled)
				mainTabControl.TabPages.Remove(tabPagePhotoshop);
			if (!ConfigManager.IsMosaicEnabled)
				mainTabControl.TabPages.Remove(tabPageMosaic);
			// The command-file watcher is started only when the feature is enabled, and it watches
			// the configured ConfigManager.CommandFile.
			if (!ConfigManager.CommandFileEnabled)
				mainTabControl.TabPages.Remove(tabPageCommandFile);
			else
				CommandFileWatcher.Instance.Start(ConfigManager.CommandFile);
		}

		/// <summary>
		/// Callable from any thread: Invoke runs the update on the UI thread and blocks the caller
		/// until it finishes. DoEvents lets both labels repaint at once.
		/// </summary>
		private void ShowStatus(string message)
		{
			Invoke(new MethodInvoker(delegate()
			{
				lblStatus.Text = message;
				lblStatusEC.Text = message;
				Application.DoEvents();
			}));
		}

		/// <summary>
		/// A stopping image source triggers the same path as the Stop button, unless
		/// startInterrupped is set.
		/// </summary>
		private void imageSource_Stopped(object sender, EventArgs e)
		{
			if (!startInterrupped)
				buttonStop_Click(sender, e);
		}

		/// <summary>
		/// If the path does not exist, nothing happens. Otherwise the downloaded file is started,
		/// and the app exits through the Exit item.
		/// </summary>
		private void autoUpdater1_UpdateDownloaded(string path)
		{
			if (File.Exists(path))
			{
				Process.Start(path);
				exitToolStripMenuItem.PerformClick();
			}
		}

		/// <summary>
		/// ShowMessage and ShowInfo differ only in the icon, exclamation versus asterisk. Both use
		/// the product name as the caption.
		/// </summary>
		private void ShowMessage(string p)
		{
			MessageBox.Show(p, ApplicationAttributes.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void ShowInfo(string p)
		{
			MessageBox.Show(p, ApplicationAttributes.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Asks which overlay applies at the current time. No overlay clears the text and uses the
		/// normal colour. Any other overlay shows "Applied Overlay: &lt;name&gt;" in red, with the
		/// helper's comment as the tooltip.
		/// </summary>
		private void RefreshOverlayStatus()
		{
			Invoke(new MethodInvoker(delegate()
			{
				string comment;
				var overlay = EventCloudHelper.GetCurrentOverlay(DateTime.Now, out comment);
				tssOverlayStatus.ToolTipText = comment;
				if (overlay == EventCloudHelper.Overlay.None)
                    tssOverlayStatus.Text = "";
                else
                    tssOverlayStatus.Text = "Applied Overlay: " + overlay.ToString();

				if (overlay == EventCloudHelper.Overlay.None)
					tssOverlayStatus.ForeColor = SystemColors.ControlText;
				else
					tssOverlayStatus.ForeColor = Color.Red;
			}));
		}

		/// <summary>
		/// Rebuilds the list and selects the event whose Id text equals
		/// ConfigManager.SelectedEvent. For example, SelectedEvent "42" with events 7 and 42
		/// selects the second. If several match, the last one wins. If none match and the list is
		/// not empty, the first event is chosen.
		/// </summary>
		private void RefreshEventsDropdown()
		{
			Invoke(new MethodInvoker(delegate()
			{
				comboBoxEventName.Items.Clear();
				bool found = false;
				foreach (EventSettings e in EventCloudHelper.Events)
				{
					comboBoxEventName.Items.Add(e);
					if (e.Id.ToString().Equals(ValsaVik.Classes.ConfigManager.SelectedEvent))
					{
						found = true;
						comboBoxEventName.SelectedItem = e;
					}
				}

				if (!found)
				{
					if (EventCloudHelper.Events.Count > 0)
					{
						if (comboBoxEventName.SelectedItem == null)
							comboBoxEventName.SelectedIndex = 0;
					}
				}
			}));
		}


		/// <summary>
		/// Work runs on a pool thread, while the caller waits in the loop at the end of the method.
		/// Because that loop calls DoEvents, Invoke calls from the worker can complete when the
		/// caller is the UI thread. The method returns only after the worker sets done.
		/// </summary>
		private void updateEventList(bool updateUi)
		{
			// updatingEventList stays true until the worker's finally block clears it.
			updatingEventList = true;
			if (updateUi)
			{
				buttonUpdate.Enabled = false;
				buttonStartEC.Enabled = false;
			}

			bool done = false;

			ThreadPool.QueueUserWorkItem(p =>
				{
					try
					{
						bool timeOk = false;
						DialogResult timeCheckResult = DialogResult.Retry;
						// The condition checks the dialog result before running the time check.
						// Retry repeats the check, and Cancel ends the loop with timeOk false. In
						// that case nothing is downloaded, and only the finally block runs.
						while (timeCheckResult == DialogResult.Retry && !(timeOk = EventCloudHelper.DoTimeCheck()))
						{
							Invoke(new MethodInvoker(delegate()
							{
								comboBoxEventName.Items.Clear();
								labelECStatus.Text = "";
								timeCheckResult = MessageBox.Show(Instance, "The date & time on your computer is incorrect. Please fix your date and time and try again.", "Incorrect date & time", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
							}));
						}
						if (timeOk)
						{
							Invoke(new MethodInvoker(delegate()
							{
								labelLastUpdateTime.Text = "Downloading event list...";
							}));

							ValsaVik.Classes.SubscriptionStatus previousSubscriptionStatus = EventCloudHelper.Subscription.Status;
							// ReloadEvents returns false when the list could not be loaded. The UI
							// steps below branch on that result.
							bool eventsLoaded = EventCloudHelper.ReloadEvents(true);

							Invoke(new MethodInvoker(delegate()
							{
								labelECStatus.Text = EventCloudHelper.Status;
							}));

							Invoke(new MethodInvoker(delegate()
							{
								// PerEvent is shown as "Per Event", and other statuses use their
								// enum name. Only Trial is shown in red.
								if (EventCloudHelper.Subscription.Status == ValsaVik.Classes.SubscriptionStatus.PerEvent)
									tssECSubscriptionStatus.Text = "Subscription: Per Event";
								else
									tssECSubscriptionStatus.Text = "Subscription: " + EventCloudHelper.Subscription.Status.ToString();

								if (EventCloudHelper.Subscription.Status == ValsaVik.Classes.SubscriptionStatus.Trial)
									tssECSubscriptionStatus.ForeColor = Color.Red;
								else
									tssECSubscriptionStatus.ForeColor = SystemColors.ControlText;
								// The combo is cleared first. A failed load leaves it empty and
								// shows "n/a".
								comboBoxEventName.Items.Clear();

								if (eventsLoaded)
								{
									RefreshEventsDropdown();
								}
								else
								{
                                    labelLastUpdateTime.Text = "n/a";
				                }
                            }));

							int totalFiles = 0;
							if (eventsLoaded)
							{
								Invoke(new MethodInvoker(delegate()
								{
									labelLastUpdateTime.Text = "Downloading event files...";
								}));
								// The total is counted before downloading, so each progress
								// callback can show, for example, "Downloading event files 3/10".
								totalFiles = EventCloudHelper.GetEventFilesCount("");
								EventCloudHelper.LoadEventsFiles("", new Action<int>(prg =>
								{
									Invoke(new MethodInvoker(delegate()
									{
										labelLastUpdateTime.Text = String.Format("Downloading event files {0}/{1}", prg, totalFiles);
									}));

								}));

								// Remove images from url cache which don't belong to any event.
								UrlCache.Instance.RemoveUnusedEvents(EventCloudHelper.Events.Select(e => e.Id.ToString()).ToList());
							}

							Invoke(new MethodInvoker(delegate()
							{
								if (eventsLoaded)
								{
									// Online shows the time as 12-hour hh:mm:ss with AM/PM, then
									// month/day. Offline shows "Cache" in red, meaning cached data
									// was used.
									if (EventCloudHelper.IsOnline())
									{
										labelLastUpdateTime.Text = String.Format("{0:hh:mm:ss tt MM/dd}", DateTime.Now);
										labelLastUpdateTime.ForeColor = SystemColors.ControlText;
									}
									else
									{
										labelLastUpdateTime.Text = "Cache";
										labelLastUpdateTime.ForeColor = Color.Red;
									}

									if (updateUi)
									{
										// Start is enabled only when at least one source is
										// enabled, the user is logged in or cache mode is on, and
										// settings have loaded.
										buttonStartEC.Enabled = ConfigManager.ImageSourceSettings.Any(i => i.Enabled)
										&& (EventCloudHelper.IsLoggedIn || EventCloudHelper.CacheMode) && ConfigManager.SettingsLoaded;
                                    }
								}
								else
								{
									labelLastUpdateTime.Text = "n/a";
								}
							}));
						}
					}
					catch (Exception ex)
					{
						// On failure both labels are reset, and the user sees the message plus any
						// web error text.
						Invoke(new MethodInvoker(delegate()
						{
							labelECStatus.Text = "";
							labelLastUpdateTime.Text = "n/a";
						}));

						var webError = string.Empty;
						try
						{
							// If extracting the web error itself fails, the message is shown
							// without detail.
							webError = EventCloudHelper.GetWebError(ex);
						}
						catch { }

						ValsaVik.Common.Logging.Logger.Error(ex, "Loading list of events has failed.");
						Invoke(new MethodInvoker(delegate()
						{
							MessageBox.Show(Instance, "Loading list of events has failed.\n" + webError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}));
					}
					finally
					{
						// done is set in finally, so the caller's wait loop ends even after an
						// exception. Only buttonUpdate is re-enabled here. buttonStartEC is
						// re-enabled only on the success path above.
						done = true;
						if (updateUi)
						{
							Invoke(new MethodInvoker(delegate()
							{
								buttonUpdate.Enabled = true;
							}));
						}


						updatingEventList = false;
					}
				});



			// Polls every 100 ms and pumps messages, so the window stays responsive during the
			// download.
			while (!done)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}
		}

		private void trayIcon_DoubleClick(object sender, EventArgs e)
		{
			ShowInterface();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// isExiting is set before Close, so it is already true while the form closes.
			isExiting = true;
			Close();
		}

		private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowInterface();
		}

		private void tsmiInstagramLogout_Click(object sender, EventArgs e)
		{
			// Removes both stored Instagram credentials. The refresh that follows then disables
			// the logout item.
			ValsaVik.Classes.RegistryHelper.DeleteValue("InstagramUsername");
			ValsaVik.Classes.RegistryHelper.DeleteValue("InstagramPassword");
			RefreshInstagramLogout();
		}

		private void logoutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Logging out also marks the form as exiting. Event-cloud sign-out happens only in
			// EventCloudServer mode.
			isExiting = true;
			isLoggiongOut = true;
			if (ValsaVik.Classes.ConfigManager.AppMode == ValsaVik.Classes.AppModes.EventCloudServer)
			{
				EventCloudHelper.SignOut();
			}

			Close();
		}

		private void RefreshInstagramLogout()
		{
			var u = ValsaVik.Classes.RegistryHelper.GetFromRegistry("InstagramUsername", "");
			var p = ValsaVik.Classes.RegistryHelper.GetFromRegistry("InstagramPassword", "");

			// The logout item is enabled only when both the username and the password are
			// non-empty.
			if (string.IsNullOrEmpty(u) || string.IsNullOrEmpty(p))
				tsmiInstagramLogout.Enabled = false;
			else
				tsmiInstagramLogout.Enabled = true;
		}

		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Cancelling the dialog does nothing. A write error is logged and reported.
				var dlg = new SaveFileDialog();
				dlg.Filter = "Configuration files (*.xml)|*.xml";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					ValsaVik.Classes.ConfigManager.GetSettings().Save(dlg.FileName);
				}
			}
			catch (Exception exc)
			{
				Logger.Error(exc, "Exporting settings has failed.");
				MessageBox.Show("Exporting settings has failed.", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				var dlg = new OpenFileDialog();
				dlg.Filter = "Configuration files (*.xml)|*.xml";
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					var doc = new XmlDocument();
					doc.Load(dlg.FileName);
					// The settings are applied to ConfigManager, and then the controls are
					// refreshed from them.
					ValsaVik.Classes.ConfigManager.ApplySettings(doc);
					RefreshControls(true, false);
					// Button.PerformClick has no effect on a disabled button. So the refresh
					// button is enabled just for the click, then set back to match emailEnabled.
					if (mainTabControl.SelectedTab == tabPageEmail)
					{
						mailchimpRefresh.Enabled = true;
						mailchimpRefresh.PerformClick();
						mailchimpRefresh.Enabled = ValsaVik.Classes.ConfigManager.emailManager.emailEnabled;
					}
				}
			}
			catch (Exception exc)
			{
				// Controls are refreshed even after a failed import, so they show whatever state
				// the settings are now in.
				RefreshControls(true, false);

				Logger.Error(exc, "Importing settings has failed.");
				MessageBox.Show("Importing settings has failed.", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Each auto-start item flips its own check mark and stores the new value in ConfigManager.
		/// The two handlers below follow the same pattern.
		/// </summary>
		private void tsmiAutostartEnabled_Click(object sender, EventArgs e)
		{
			tsmiAutostartEnabled.Checked = !tsmiAutostartEnabled.Checked;
			ValsaVik.Classes.ConfigManager.AutoStartEnabled = tsmiAutostartEnabled.Checked;
		}

		private void tsmiAutostartGalleryUpload_Click(object sender, EventArgs e)
		{
			tsmiAutostartGalleryUpload.Checked = !tsmiAutostartGalleryUpload.Checked;
			ValsaVik.Classes.ConfigManager.AutoStartGalleryUpload = tsmiAutostartGalleryUpload.Checked;
		}

		private void tsmiAutoStartIgnoreValidationErrors_Click(object sender, EventArgs e)
		{
			tsmiAutoStartIgnoreValidationErrors.Checked = !tsmiAutoStartIgnoreValidationErrors.Checked;
			ValsaVik.Classes.ConfigManager.AutoStartIgnoreValidationErrors = tsmiAutoStartIgnoreValidationErrors.Checked;
		}

		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			// Saving and the change notification happen only when the text really differs. Setting
			// the same name again causes no registry write.
			if (ValsaVik.Classes.ConfigManager.servername != ((TextBox)sender).Text)
			{
				ValsaVik.Classes.ConfigManager.servername = ((TextBox)sender).Text;
				ValsaVik.Classes.ConfigManager.SaveToRegistry();
				ValsaVik.Classes.ConfigManager.OnServerNameChanged();
			}
		}

		private void textBoxEventName_TextChanged(object sender, EventArgs e)
		{
			// Stores the name on every keystroke. This handler does not save it to the registry.
			ValsaVik.Classes.ConfigManager.EventName = textBoxEventName.Text;
		}

		private void buttonSetPassword_Click(object sender, EventArgs e)
		{
			var setPasswordView = new SetPasswordView();
			setPasswordView.ShowDialog();
		}

		private void lblSavePath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            Process.Start("c://cyrivik social/");
        }

		private void btnAddSource_Click(object sender, EventArgs e)
		{
			// A new Instagram or Twitter source takes the Layout of the first existing social
			// source, whichever kind it is. This keeps all social sources on one layout. Other
			// source kinds are added without a copy.
			var wizard = new ImageSourceWizard();
			if (wizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				var source = wizard.ImageSourceSettings;

				// Copy settings from existing source
				var existingSource = ConfigManager.ImageSourceSettings.FirstOrDefault(s => s is InstagramImageSourceSettings || s is TwitterImageSourceSettings);
				if (existingSource != null)
				{
					// Copy rendering settings
					if (source is InstagramImageSourceSettings && existingSource is TwitterImageSourceSettings)
						((InstagramImageSourceSettings)source).Layout.CopyFrom(((TwitterImageSourceSettings)existingSource).Layout);
					else if (source is InstagramImageSourceSettings && existingSource is InstagramImageSourceSettings)
						((InstagramImageSourceSettings)source).Layout.CopyFrom(((InstagramImageSourceSettings)existingSource).Layout);
					else if (source is TwitterImageSourceSettings && existingSource is InstagramImageSourceSettings)
						((TwitterImageSourceSettings)source).Layout.CopyFrom(((InstagramImageSourceSettings)existingSource).Layout);
					else if (source is TwitterImageSourceSettings && existingSource is TwitterImageSourceSettings)
						((TwitterImageSourceSettings)source).Layout.CopyFrom(((TwitterImageSourceSettings)existingSource).Layout);
				}

				// The source is added to the settings list, given a control, persisted, and then
				// the overlay targets are refreshed.
				ConfigManager.ImageSourceSettings.Add(source);
				AddImageSource(source);
				ConfigManager.SaveToRegistry();
				RefreshRefreshOverlayTargets();
			}
		}

		private void btnEditSource_Click(object sender, EventArgs e)
		{
			// Acts on the first selected control. If none is selected, nothing happens.
			var settingsControl = ActualImageSourcesPanel.Controls.Cast<ImageSourceControl>().FirstOrDefault(p => p.Selected);
			if (settingsControl != null)
			{
				var wizard = new ImageSourceWizard(settingsControl.Settings);
				if (wizard.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// For Twitter and Instagram sources, only AutoPrint, Hashtag and InitialCount
					// are copied into the existing settings object, so its Layout and ID stay
					// unchanged. Other sources are replaced by the wizard's object, both in the
					// list and on the control.
					var source = wizard.ImageSourceSettings;
					// Copy existing layout settings if not changed for Twitter and Instagram
					if (settingsControl.Settings is TwitterImageSourceSettings)
					{
						((TwitterImageSourceSettings)settingsControl.Settings).AutoPrint = ((TwitterImageSourceSettings)source).AutoPrint;
						((TwitterImageSourceSettings)settingsControl.Settings).Hashtag = ((TwitterImageSourceSettings)source).Hashtag;
						((TwitterImageSourceSettings)settingsControl.Settings).InitialCount = ((TwitterImageSourceSettings)source).InitialCount;
					}
					else if (settingsControl.Settings is InstagramImageSourceSettings)
					{
						((InstagramImageSourceSettings)settingsControl.Settings).AutoPrint = ((InstagramImageSourceSettings)source).AutoPrint;
						((InstagramImageSourceSettings)settingsControl.Settings).Hashtag = ((InstagramImageSourceSettings)source).Hashtag;
						((InstagramImageSourceSettings)settingsControl.Settings).InitialCount = ((InstagramImageSourceSettings)source).InitialCount;
					}
					else
					{
						ConfigManager.ImageSourceSettings.Remove(settingsControl.Settings);
						ConfigManager.ImageSourceSettings.Add(source);
						settingsControl.Settings = source;
					}

					// The control is refreshed before saving, and the animation and overlay lists
					// are rebuilt to match.
					settingsControl.RefreshControl();
					(settingsControl as FolderImageSourceControl)?.OnFolderPathChanged();
					ConfigManager.SaveToRegistry();
					RefreshAnimationsSources();
					RefreshRefreshOverlayTargets();
				}
			}
		}

		private void btnRemoveSource_Click(object sender, EventArgs e)
		{
			var settingsControl = ActualImageSourcesPanel.Controls.Cast<ImageSourceControl>().FirstOrDefault(p => p.Selected);
			if (settingsControl != null)
			{
				// Nothing changes unless the user confirms.
				if (MessageBox.Show("Do you really want to remove selected source?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ConfigManager.ImageSourceSettings.Remove(settingsControl.Settings);
					// The handler is detached before the control leaves the panel.
					settingsControl.SelectionChanged -= imageSourceControl_SelectionChanged;
					ActualImageSourcesPanel.Controls.Remove(settingsControl);
					RefreshAnimationsSources();
					RefreshRefreshOverlayTargets();

					// With the selected control gone, the edit, remove and overlay buttons on both
					// tabs are disabled.
					btnEditSource.Enabled = false;
					btnEditSourceEC.Enabled = false;
					btnRemoveSource.Enabled = false;
					btnRemoveSourceEC.Enabled = false;
					btnOverlay.Enabled = false;
					btnOverlayEC.Enabled = false;

					// Deletes the registry value keyed by the removed source's ID, then saves the
					// remaining settings.
					RegistryHelper.DeleteValue("ImageSources\\" + settingsControl.Settings.ID);
					ConfigManager.SaveToRegistry();

					// With no sources left, both Start buttons are disabled.
					if (ConfigManager.ImageSourceSettings.Count == 0)
					{
						buttonStart.Enabled = false;
						buttonStartEC.Enabled = false;
					}
				}
			}
		}

		private void btnOverlay_Click(object sender, EventArgs e)
		{
			var settingsControl = ActualImageSourcesPanel.Controls.Cast<ImageSourceControl>().FirstOrDefault(p => p.Selected);
			// Overlays apply only to Twitter and Instagram source controls.
			if (settingsControl != null && (settingsControl is TwitterImageSourceControl || settingsControl is InstagramImageSourceControl))
			{
				// The source's own Layout object is passed to the editor. Afterwards that same
				// object is stored and copied, whatever the dialog result.
				PictureAlbum.Model.LayoutSettings originalLayoutSettings = null;
				var editor = new OverlayEditor();
				if (settingsControl is TwitterImageSourceControl)
				{
					originalLayoutSettings = ((TwitterImageSourceSettings)settingsControl.Settings).Layout;
					editor.Load<TwitterLayoutSettings, TwitterLayoutViewModel>((TwitterLayoutSettings)originalLayoutSettings, null, null);
				}
				else if (settingsControl is InstagramImageSourceControl)
				{
					originalLayoutSettings = ((InstagramImageSourceSettings)settingsControl.Settings).Layout;
					editor.Load<InstagramLayoutSettings, InstagramLayoutViewModel>((InstagramLayoutSettings)originalLayoutSettings, null, null);
				}
				editor.ShowDialog();
				// In EventCloudServer mode the layout is saved under "Overlays\<selected event>"
				// twice: once as its own type and once converted to the other social type. This
				// keeps the Twitter and Instagram values in step.
				if (ConfigManager.AppMode == ValsaVik.Classes.AppModes.EventCloudServer)
				{
					if (originalLayoutSettings is TwitterLayoutSettings)
					{
						RegistryHelper.SaveToRegistry("Overlays\\" + ValsaVik.Classes.ConfigManager.SelectedEvent, "Twitter", RegistryHelper.XmlSerializeToString(originalLayoutSettings), true);
						var insaLayout = new InstagramLayoutSettings(originalLayoutSettings);
						RegistryHelper.SaveToRegistry("Overlays\\" + ValsaVik.Classes.ConfigManager.SelectedEvent, "Instagram", RegistryHelper.XmlSerializeToString(insaLayout), true);
					}
					else if (originalLayoutSettings is InstagramLayoutSettings)
					{
						RegistryHelper.SaveToRegistry("Overlays\\" + ValsaVik.Classes.ConfigManager.SelectedEvent, "Instagram", RegistryHelper.XmlSerializeToString(originalLayoutSettings), true);
						var twitterLayout = new TwitterLayoutSettings(originalLayoutSettings);
						RegistryHelper.SaveToRegistry("Overlays\\" + ValsaVik.Classes.ConfigManager.SelectedEvent, "Twitter", RegistryHelper.XmlSerializeToString(twitterLayout), true);
					}
				}

				// Every Twitter and Instagram source, including the edited one, receives a copy of
				// the layout.
				foreach (var s in ConfigManager.ImageSourceSettings)
				{
					if (s is InstagramImageSourceSettings)
						((InstagramImageSourceSettings)s).Layout.CopyFrom(originalLayoutSettings);
					else if (s is TwitterImageSourceSettings)
						((TwitterImageSourceSettings)s).Layout.CopyFrom(originalLayoutSettings);
				}
			}
		}
	}
}
