print("MainUI")
