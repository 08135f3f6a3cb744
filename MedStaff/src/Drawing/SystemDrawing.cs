/*
 * Paints the main window header with GDI+. It fills the visible clip area with white and puts the
 * logo in the top-left corner. It then writes the program title and, when a user is given, the
 * organisation, user and territory lines at fixed heights. Last, it draws a thin line along the
 * bottom edge.
 */
namespace MedStaff.Drawing
{
	using MedStaff.Domain;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Рисование заголовка главного окна
	/// </summary>
	public static class SystemDrawing
	{
		/// <summary>
		/// Заголовок: логотип, название программы, организация и пользователь
		/// </summary>
		public static void DrawMainLogo(PaintEventArgs e, User user)
		{
			Graphics g = e.Graphics;
			RectangleF bounds = g.VisibleClipBounds;
			using (Brush background = new SolidBrush(Color.White))
			{
				g.FillRectangle(background, bounds);
			}
			Image logo = global::MedStaff.Properties.Resources.logo;
			int left = 12;
			if (logo != null)
			{
				g.DrawImage(logo, 12, 12);
				// Text starts 12 pixels to the right of the logo; for example, a 48-pixel-wide
				// logo puts it at 12 + 48 + 12 = 72, and without a logo it stays at 12.
				left += logo.Width + 12;
			}
			using (Font title = new Font("Tahoma", 14F, FontStyle.Bold))
			using (Font text = new Font("Tahoma", 9F))
			using (Brush titleBrush = new SolidBrush(Color.FromArgb(60, 80, 130)))
			using (Brush textBrush = new SolidBrush(Color.Black))
			{
				g.DrawString("Регистр медицинских работников", title, titleBrush, left, 14);
				if (user != null)
				{
					if (user.UZ != null && user.UZ.Name != null)
					{
						g.DrawString(user.UZ.Name, text, textBrush, left, 48);
					}
					g.DrawString("Пользователь: " + user.FIO + (user.Post == null ? "" : ", " + user.Post), text, textBrush, left, 68);
					if (user.Terr != null)
					{
						g.DrawString("Территория: " + user.Terr.Name, text, textBrush, left, 88);
					}
				}
			}
			using (Pen line = new Pen(Color.FromArgb(163, 177, 206)))
			{
				// Drawn at Bottom - 1 so the line falls on the last row inside the area rather
				// than just outside it.
				g.DrawLine(line, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
			}
		}
	}
}
